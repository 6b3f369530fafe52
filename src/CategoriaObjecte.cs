/*
 * Gives an object a display colour and a combo cap, both chosen once in Awake from its category.
 * Awake relies on the ObjecteSeleccionable on the same object. It reads that component's initial
 * components first, then sets the two values, and only then initialises its children. Both values
 * are therefore ready before anything calls GetColorClasse or MaxCombo.
 */
using UnityEngine;

public class CategoriaObjecte : MonoBehaviour
{
    public TipusCategoriaObjecte classeObjecte;

    private Color colorClasse = Color.white;

    public int FloodiesCost;

    private ObjecteSeleccionable objSel;

    /// <summary>
    /// ShopController sets this to true when it spawns the item for sale.
    /// </summary>
    public bool enVenta = false;

    int maxCombo;

    void Awake()
    {
        
        objSel = GetComponent<ObjecteSeleccionable>();

        objSel.LlegeixComponentsInicials();

        switch (classeObjecte)
        {
            case TipusCategoriaObjecte.Pobre:
                colorClasse = Color.white;
                break;
            case TipusCategoriaObjecte.Obrer:
                colorClasse = Color.green;
                break;    
            case TipusCategoriaObjecte.Militar:
                colorClasse = Color.blue;
                break;
            case TipusCategoriaObjecte.Noble:
                colorClasse = Color.red;
                break;
            case TipusCategoriaObjecte.Reial:
                colorClasse = Color.yellow;
                break;
            default:
                colorClasse = Color.white;
                break;
        }

        // The combo cap rises by one per category, from 3 for Pobre to 7 for Reial. Any other
        // value falls back to 3, the same as Pobre.
        switch(classeObjecte)
		{
            case TipusCategoriaObjecte.Pobre:
                maxCombo = 3;
                break;
            case TipusCategoriaObjecte.Obrer:
                maxCombo = 4;
                break;
            case TipusCategoriaObjecte.Militar:
                maxCombo = 5;
                break;
            case TipusCategoriaObjecte.Noble:
                maxCombo = 6;
                break;
            case TipusCategoriaObjecte.Reial:
                maxCombo = 7;
                break;
            default:
                maxCombo = 3;
                break;
		}

        objSel.InicialitzarFills();

    }

    public int MaxCombo()
    {
        return maxCombo;
	}

    public Color GetColorClasse()
    {
        return colorClasse;
    }

   
}
