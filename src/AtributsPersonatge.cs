using UnityEngine;
/// <summary>
/// Holds one character's full data set: identity, appearance colours, skills, jobs, resources and
/// status, so it can be copied to and from a save object as a unit.
/// </summary>
[System.Serializable]
public class AtributsPersonatge
{

    private float idJugador;
    private string nomJugador;
    private TipusGenere tGenere;
    private string colorPell;
    private string colorPantalons;
    private HabilitatsPers habilitatsPers;
    private FeinesPersonatge fPersonatge;

    // Resources are components (DataRecurs), which BinaryFormatter cannot write: they stay out of the save.
    [System.NonSerialized]
    private RecursosPersonatge recursosPersonatge;
    private Estat estat = new Estat();

    /* *****************
     *   Constructors
     * *****************/
    public AtributsPersonatge()
    {
        // Every sub-object is created here so a fresh character never has null skills, jobs or
        // resources; the status object is already created by its field initialiser.
        habilitatsPers = new HabilitatsPers();
        fPersonatge = new FeinesPersonatge();
        recursosPersonatge = new RecursosPersonatge();
    }

    /* ******************
     *      Funcions
     * ******************/

    /// <summary>
    ///     Copiar tots els atributs del personatge a través de la classe 'AtributsPersonatge'
    /// </summary>
    /// <param name="guardarPersonatge"></param>
    public void CopiarAtributsPersonatge(AtributsPersonatge guardarPersonatge)
    {
        idJugador = guardarPersonatge.IdCharacter;
        nomJugador = guardarPersonatge.NomJugador;
        tGenere = guardarPersonatge.tGenere;
        colorPell = guardarPersonatge.ColorPell;
        colorPantalons = guardarPersonatge.ColorPantalons;
        habilitatsPers = guardarPersonatge.HabilitatsPersonatge;
        estat = guardarPersonatge.EstatPersonatge;
        // Jobs are merged rather than replaced: entries with a known name only take the source's
        // active flag, and unknown names are appended.
        fPersonatge.CopiaTotesFeines(guardarPersonatge.FeinesDelPersonatge.GetFeinesBasica(), guardarPersonatge.FeinesDelPersonatge.GetFeinesAvançada(), guardarPersonatge.FeinesDelPersonatge.GetFeinesCorrupte());
        recursosPersonatge = guardarPersonatge.RecursosDelPersonatge ?? recursosPersonatge;

        Debug.Log(colorPell);
        Debug.Log(colorPantalons);
        Debug.Log(nomJugador);
    }

    /// <summary>
    ///     Assignar tots els atributs del personatge a través de la classe 'AtributsPersonatge'
    /// </summary>
    /// <param name="guardarPersonatge"></param>
    public void AssignarAtributsPersonatge(AtributsPersonatge guardarPersonatge)
    {
        guardarPersonatge.IdCharacter = idJugador;
        guardarPersonatge.NomJugador = nomJugador;
        guardarPersonatge.tGenere = tGenere;
        guardarPersonatge.ColorPell = colorPell;
        guardarPersonatge.ColorPantalons = colorPantalons;
        guardarPersonatge.HabilitatsPersonatge = habilitatsPers;
        guardarPersonatge.EstatPersonatge = estat;
        guardarPersonatge.FeinesDelPersonatge.CopiaTotesFeines(fPersonatge.GetFeinesBasica(), fPersonatge.GetFeinesAvançada(), fPersonatge.GetFeinesCorrupte());
        guardarPersonatge.RecursosDelPersonatge = recursosPersonatge;
    }

    /* ******************
     *      Propietats
     * ******************/

    /// <summary>
    ///     Id identificador del Joc a carregar
    /// </summary>
    public float IdCharacter { get => idJugador; set => idJugador = value; }
    /// <summary>
    ///     El nom assignat al personatge
    /// </summary>
    public string NomJugador { get => nomJugador; set => nomJugador = value; }
    /// <summary>
    ///     El gènere del personatge. {Creat amb ENUM(VariablesGenereSkin.cs)}
    /// </summary>
    public TipusGenere Genere { get => tGenere; set => tGenere = value; }
    /// <summary>
    ///     El color de la pell del personatge
    /// </summary>
    public string ColorPell { get => colorPell; set => colorPell = value; }
    /// <summary>
    ///     El color dels pantalons del personatge
    /// </summary>
    public string ColorPantalons { get => colorPantalons; set => colorPantalons = value; }

    /// <summary>
    ///     Les habilitats del personatge
    /// </summary>
    public HabilitatsPers HabilitatsPersonatge { get => habilitatsPers; set => habilitatsPers = value; }

    /// <summary>
    ///     Mètodes per obtenir l'estat del personatge
    /// </summary>
    public Estat EstatPersonatge { get => estat; set => estat = value; }
    /// <summary>
    ///     Llista de les feines del personatge
    /// </summary>
    public FeinesPersonatge FeinesDelPersonatge { get => fPersonatge; set => fPersonatge = value; }

    /// <summary>
    ///     Recursos del personatge
    /// </summary>
    public RecursosPersonatge RecursosDelPersonatge { get => recursosPersonatge; set => recursosPersonatge = value; }

}
