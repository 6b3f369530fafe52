using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Controlador per moure el player i poder interactuar amb els objectes del món.
/// </summary>
public class RecollirObjectesController : MonoBehaviour
{
    private MedielerController medieler;
    private Vector2 moure;

    private void Awake()
    {
        medieler = GetComponent<MedielerController>();
    }

    // Like the Input System's actions, each input reaches the medieler when it changes, not every frame.
    private void Update()
    {
        Vector2 eixos = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        if (eixos != moure)
        {
            moure = eixos;
            medieler.MoureJugador(moure);
        }

        if (Input.GetButtonDown("Fire3")) medieler.EstaAccioPlus(true);
        if (Input.GetButtonUp("Fire3")) medieler.EstaAccioPlus(false);
        if (Input.GetButtonDown("Jump")) medieler.Saltar();
        if (Input.GetButtonDown("Fire1")) medieler.Attack();
        if (Input.GetButtonDown("Fire2")) medieler.ActivarDefensa();
        if (Input.GetButtonUp("Fire2")) medieler.DesactivarDefensa();
        if (Input.GetKeyDown(KeyCode.C)) medieler.Dash();
        if (Input.GetKeyDown(KeyCode.R)) medieler.PosicioAtacCheck();
        if (Input.GetKeyDown(KeyCode.Tab)) medieler.CanviarVisioFloodies();
        if (Input.GetKeyDown(KeyCode.E)) medieler.AgafarObjecteTerra();
        if (Input.GetKeyDown(KeyCode.G)) medieler.LlençarArma();
    }
}
