using UnityEngine;

/// <summary>
/// A MonoBehaviour, so Unity's AddComponent does not run these constructors; they apply only to
/// instances made with new.
/// </summary>
public class DataRecurs : MonoBehaviour
{
    public string nomRecurs;
    public float idRecurs;

    public EnumArticle tArticle;
    public AtMaterialItems atMaterialItem;
    public TipusMaterial tipusMaterial;
    /// <summary>
    /// These defaults are what Unity keeps; the constructors below either reset them to 0 or leave
    /// them unchanged.
    /// </summary>
    public float uPreu = 0;
    public int prestigi = 0;
    /// <summary>
    /// Only the parameterless and first data constructors keep the default of 30; the others set 0
    /// or the value passed in.
    /// </summary>
    public int uTemps = 30;
    /// <summary>
    /// Temps requerit per criar el recurs o article.
    /// </summary>
    public int tempsCria = 0;

    /// <summary>
    /// Constructor buit de la classe.
    /// </summary>
    public DataRecurs()
    {

    }

    /// <summary>
    /// Constructor de la classe que li passem les seves dades principals.
    /// </summary>
    /// <param name="pNomRecurs">nom del recurs.</param>
    /// <param name="pIdRecurs">identificador del recurs.</param>
    /// <param name="pAtMaterial">atributs de material del recurs.</param>
    public DataRecurs(string pNomRecurs, float pIdRecurs, float pQuantitat, AtMaterialItems pAtMaterial)
    {
        // pQuantitat is accepted but not stored.
        this.nomRecurs = pNomRecurs;
        this.idRecurs = pIdRecurs;
        this.atMaterialItem = pAtMaterial;
    }

    /// <summary>
    /// Constructor de la classe que li passem les seves dades secundaries.
    /// Aquelles que formen part de l'article.
    /// </summary>
    /// <param name="pNomRecurs">nom del recurs.</param>
    /// <param name="pIdRecurs">identificador del recurs.</param>
    /// <param name="pAtMaterial">atributs de material del recurs.</param>
    /// <param name="tMat">tipus de material del recurs.</param>
    /// <param name="pTipusArticle">tipus d'article del recurs.</param>
    public DataRecurs(string pNomRecurs, float pIdRecurs, AtMaterialItems pAtMaterial, TipusMaterial tMat,
        EnumArticle pTipusArticle, GameObject pRecurs, Vector3 pPosicio)
    {
        // pRecurs and pPosicio are accepted but not stored; apart from that this matches the
        // five-argument constructor.
        this.nomRecurs = pNomRecurs;
        this.idRecurs = pIdRecurs;
        this.atMaterialItem = pAtMaterial;
        this.tipusMaterial = tMat;
        this.tArticle = pTipusArticle;
        this.uPreu = 0;
        this.prestigi = 0;
        this.uTemps = 0;
        this.tempsCria = 0;
    }

    /// <summary>
    /// Constructor de la classe que li passem les seves dades secundaries.
    /// Aquelles que formen part de l'article.
    /// </summary>
    /// <param name="pNomRecurs">nom del recurs.</param>
    /// <param name="pIdRecurs">identificador del recurs.</param>
    /// <param name="pAtMaterial">atributs de material del recurs.</param>
    /// <param name="tMat">tipus de material del recurs.</param>
    /// <param name="pTipusArticle">tipus d'article del recurs.</param>
    public DataRecurs(string pNomRecurs, float pIdRecurs, AtMaterialItems pAtMaterial, TipusMaterial tMat,
        EnumArticle pTipusArticle)
    {
        this.nomRecurs = pNomRecurs;
        this.idRecurs = pIdRecurs;
        this.atMaterialItem = pAtMaterial;
        this.tipusMaterial = tMat;
        this.tArticle = pTipusArticle;
        this.uPreu = 0;
        this.prestigi = 0;
        this.uTemps = 0;
        this.tempsCria = 0;
    }

    /// <summary>
    /// Constructor de la classe que li passem les seves dades secundaries.
    /// Aquelles que formen part de l'article.
    /// </summary>
    /// <param name="pNomRecurs">nom del recurs.</param>
    /// <param name="pIdRecurs">identificador del recurs.</param>
    /// <param name="pAtMaterial">atributs de material del recurs.</param>
    /// <param name="tMat">tipus de material del recurs.</param>
    /// <param name="pTArticle">tipus d'article del recurs.</param>
    /// <param name="pComestible">si és o no comestible.</param>
    /// <param name="pConstruccio">si és o no de construccio.</param>
    /// <param name="puPreu">preu del recurs.</param>
    /// <param name="pPrestigi">prestigi d'utilitzar el recurs.</param>
    /// <param name="pUTemps">temps d'utilitzar el recurs.</param>
    /// <param name="pTempsCria">temps de creació del recurs.</param>
    public DataRecurs(string pNomRecurs, float pIdRecurs, AtMaterialItems pAtMaterial, TipusMaterial tMat,
        EnumArticle pTArticle, bool pComestible, bool pConstruccio, float puPreu, int pPrestigi,
        int pUTemps, int pTempsCria)
    {
        // pComestible and pConstruccio are accepted but not stored.
        this.nomRecurs = pNomRecurs;
        this.idRecurs = pIdRecurs;
        this.atMaterialItem = pAtMaterial;
        this.tipusMaterial = tMat;
        this.tArticle = pTArticle;
        this.uPreu = puPreu;
        this.prestigi = pPrestigi;
        this.uTemps = pUTemps;
        this.tempsCria = pTempsCria;
    }

}
