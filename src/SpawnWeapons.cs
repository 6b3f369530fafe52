/*
 * On Start, an enemy may be given a random weapon. The weapon is instantiated at the enemy's
 * position and, only if nothing is equipped yet, handed over through the pick-up controller in a
 * fixed order: initialise, assign, choose next, pick up. Otherwise the new copy is destroyed.
 */
using UnityEngine;

public class SpawnWeapons : MonoBehaviour
{
    public int probabilitat = 10;
    public int probDestr = 15;
    public int probPic = 30;
    public int probMartell = 65;
    public EsserViuController medEnemic;
    EquiparArma weap;
    public GameObject destral;
    public GameObject martell;
    public GameObject pic;
    public GameObject punyCop;
    public GameObject punyTall;
    GameObject weaponBorn;
    int weaponProb;

    int kindOfWeapon;


    private void Start()
    {
        medEnemic = GetComponent<EsserViuController>();
        weaponProb = Random.Range(0, 100);
        // The roll is 0–99 and the test is inclusive, so probabilitat 10 matches 11 of 100 values,
        // or 11%.
        if (weaponProb <= probabilitat)
        {
            weaponBorn = DecideWeaponToBorn();
            // An empty prefab field in the chosen band means no weapon is spawned.
            if (weaponBorn != null)
            {
                GameObject armaMirar = Instantiate(weaponBorn, medEnemic.transform.position, medEnemic.transform.rotation, null);

                weap = armaMirar.GetComponent<EquiparArma>();

                if (!medEnemic.GetMedielerController().PickUpWeaponsController().ArmaEquipadaActualment().EstaEquipada())
                {
                    medEnemic.GetMedielerController().PickUpWeaponsController().InicialitzarPickUpWeapons();
                    medEnemic.GetMedielerController().PickUpWeaponsController().AssignarArma(weap);
                    medEnemic.GetMedielerController().PickUpWeaponsController().EscullArmaSeguent();
                    medEnemic.GetMedielerController().PickUpWeaponsController().Recollir();
                }
                else
                {
                    Destroy(armaMirar);
                }
            }
        }
    }

    GameObject DecideWeaponToBorn()
    {
        kindOfWeapon = Random.Range(0, 100);
        // The switch has only a default branch. The thresholds are cumulative: with the defaults,
        // 0–15 gives destral, 16–30 pic and 31–65 martell. The remaining 66–99 is a coin flip
        // between punyCop and punyTall. Each band is reachable only if the thresholds rise in
        // order.
        switch (kindOfWeapon)
        {
            default:
                if (kindOfWeapon <= probDestr)
                    return destral;
                if (kindOfWeapon <= probPic)
                    return pic;
                if (kindOfWeapon <= probMartell)
                    return martell;
                kindOfWeapon = Random.Range(0, 2);
                if (kindOfWeapon == 1)
                    return punyCop;
                return punyTall;
        }
    }

}
