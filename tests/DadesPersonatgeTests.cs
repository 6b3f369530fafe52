/*
 * Tests that character data saved with BinaryFormatter loads back into the player, and that
 * ControlAtributs reports the loaded jobs and drain interval at Start. The constructor points HOME
 * at a new temporary folder and resets the static creation record, and Dispose restores HOME and
 * deletes the folder, so saves never touch the real home or leak between tests. The save tests run
 * in order: set the static record, save, alter it, then load, so a match proves the values came
 * from the file. The remaining tests check job tiers, per-material resource lists and material
 * flags without saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

#pragma warning disable SYSLIB0011 // the game saves with BinaryFormatter

/// <summary>
/// A character's data saved and loaded into the player, shown by the status at Start; then the rules of jobs,
/// resources and materials. The save goes under the user's documents: each test gives it a fresh home folder.
/// </summary>
public class DadesPersonatgeTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder name.
    /// </summary>
    private readonly string casa = Path.Combine(Path.GetTempPath(), "dades-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Kept for Dispose; if HOME was unset this is null, and setting null removes the variable
    /// again.
    /// </summary>
    private readonly string home = Environment.GetEnvironmentVariable("HOME");

    public DadesPersonatgeTests()
    {
        // The new home is empty, so the Documents folder the save goes into is made first.
        Directory.CreateDirectory(Path.Combine(casa, "Documents"));
        Environment.SetEnvironmentVariable("HOME", casa);
        // The creation record is static and would otherwise carry one test's values into the next.
        DadesCreacioPersonatge.guardaPersonatge = new AtributsPersonatge();
    }

    public void Dispose()
    {
        // HOME is restored before the delete, so a failed delete still leaves the environment as
        // it was.
        Environment.SetEnvironmentVariable("HOME", home);
        Directory.Delete(casa, true);
    }

    [Fact]
    public void GuardaICarregaAlJugadorIElsEstatsHoMostren()
    {
        Escena e = Escena.Construir();
        AtributsPersonatge jug = e.Esser.atributs.SkillsMedieler();
        RecursosPersonatge recursos = jug.RecursosDelPersonatge;
        new GuardarDadesChar().Carregar(jug);
        // No file exists yet in the fresh home, so loading leaves the name unset.
        Assert.Null(jug.NomJugador);

        AtributsPersonatge creat = DadesCreacioPersonatge.guardaPersonatge;
        (creat.NomJugador, creat.ColorPell, creat.ColorPantalons) = ("Joana", "1:0.8:0.6:1", "0.2:0.2:0.5:1");
        creat.HabilitatsPersonatge.AtFisiquesPersonatge.Força.ValorBase = 44;
        creat.HabilitatsPersonatge.SumarSkill(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força, 30);
        (creat.EstatPersonatge.Gana, creat.EstatPersonatge.Beure, creat.EstatPersonatge.Son) = (600, 800, 400);
        var feines = new FeinesPersonatge();
        feines.ModificarFeina("miner", EnumFeina.Basica, true);
        feines.CopiaTotesFeines(new List<FeinaStruct> { new FeinaStruct("pescador", true, EnumFeina.Basica) },
            new List<FeinaStruct>(), new List<FeinaStruct>());
        DadesCreacioPersonatge.SaveFeinesPersonatge(feines);
        new GuardarDadesChar().Guardar();
        // Changed after saving: the load below must still give "Joana", so it reads the file and
        // not this record.
        creat.NomJugador = "Altra";

        new GuardarDadesChar().Carregar(jug);
        Assert.Equal(("Joana", "1:0.8:0.6:1", "0.2:0.2:0.5:1"), (jug.NomJugador, jug.ColorPell, jug.ColorPantalons));
        AtributsStruct força = e.Esser.atributs.ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força);
        Assert.Equal((44, 30), (força.ValorFinal, força.ExperienciaAcumulada));
        Assert.Equal(459, jug.EstatPersonatge.Felicitat);
        // Loading fills the existing resources object rather than replacing it.
        Assert.Same(recursos, jug.RecursosDelPersonatge);

        // The status at Start logs each tier's jobs and works out the drain interval: (1 + (1 + 44) / 10) / 2.
        var log = new List<string>();
        Application.LogCallback escolta = (text, pila, tipus) => log.Add(text);
        // The listener is attached only around the one frame that runs Start, so later logs stay
        // out of the list.
        Application.logMessageReceived += escolta;
        var go = new GameObject("Estats");
        var estats = go.AddComponent<ControlAtributs>();
        estats.esserViuMedieler = e.Esser;
        Host.RunFrames(1);
        Application.logMessageReceived -= escolta;
        // The tier number restarts at 1 for the next tier; the merged "pescador" is the fifth
        // basic job.
        Assert.Equal(new[] { "1: llenyetaire -> False", "2: miner -> True", "3: ramader -> False", "4: agricultor -> False",
            "5: pescador -> True", "1: fuster -> False" }, log.GetRange(0, 6));
        // 5 basic (4 defaults plus "pescador"), 11 advanced and 5 corrupt jobs give 21 lines.
        Assert.Equal(21, log.FindAll(l => l.Contains(" -> ")).Count);
        // Integer division: (1 + 45 / 10) / 2 = (1 + 4) / 2 = 2.
        Assert.Equal(2, typeof(ControlAtributs).GetField("tempsReduirEstats", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(estats));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void UnFitxerAmbUnTipusDeForaDelJocEsRebutja(bool dinsUnaLlista)
    {
        Escena e = Escena.Construir();
        new GuardarDadesChar().Guardar();
        // The save's folder is found by file name anywhere under the temporary home.
        string desat = Directory.GetFiles(casa, "AtributsPersonatge.med", SearchOption.AllDirectories)[0];
        using (FileStream fitxer = File.Create(desat))
        {
            object fora = new Version(1, 2);
            // A System.Version, alone or inside a List<object>, is a type from outside the game.
            new BinaryFormatter().Serialize(fitxer, dinsUnaLlista ? new List<object> { fora } : fora);
        }
        AtributsPersonatge jug = e.Esser.atributs.SkillsMedieler();
        Assert.Throws<SerializationException>(() => new GuardarDadesChar().Carregar(jug));
        // The failed load leaves the scene's default strength of 35 in place.
        Assert.Equal(35, e.Esser.atributs.ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorFinal);
    }

    [Fact]
    public void ModificarFeinaNomesActivaLaDelSeuNivell()
    {
        var feines = new FeinesPersonatge();
        Assert.Equal(new[] { "llenyetaire", "miner", "ramader", "agricultor" },
            feines.GetTipusFeina(EnumFeina.Basica).ConvertAll(f => f.Feina));
        Assert.Equal(11, feines.GetTipusFeina(EnumFeina.Avançada).Count);
        Assert.Equal(5, feines.GetTipusFeina(EnumFeina.Corrupte).Count);
        // "fuster" is an advanced job, so setting it under the basic tier does not activate it.
        feines.ModificarFeina("fuster", EnumFeina.Basica, true);
        feines.ModificarFeina("lladre", EnumFeina.Corrupte, true);
        Assert.False(feines.GetFeinaActivaAvançada("fuster"));
        Assert.True(feines.GetFeinaActivaCorrupte("lladre"));
        // Exactly one corrupt job, "lladre", is now active.
        Assert.Single(feines.GetTipusFeina(EnumFeina.Corrupte).FindAll(f => f.Actiu));

        // Merging: a known name takes the flag, an unknown one is added.
        feines.CopiaTotesFeines(new List<FeinaStruct>(), new List<FeinaStruct> { new FeinaStruct("fuster", true, EnumFeina.Avançada) },
            new List<FeinaStruct> { new FeinaStruct("lladre", false, EnumFeina.Corrupte), new FeinaStruct("pirata", true, EnumFeina.Corrupte) });
        Assert.True(feines.GetFeinaActivaAvançada("fuster"));
        Assert.False(feines.GetFeinaActivaCorrupte("lladre"));
        // The unknown "pirata" is added to the five corrupt jobs.
        Assert.Equal(6, feines.GetTipusFeina(EnumFeina.Corrupte).Count);
        Assert.True(feines.GetFeinaActivaCorrupte("pirata"));
    }

    [Fact]
    public void ElsRecursosEsGuardenPerMaterialIUnCopPerId()
    {
        Escena.Construir();
        var recursos = new RecursosPersonatge();
        var roure = new DataRecurs("roure", 1, null, Material(EnumMaterial.Fusta), EnumArticle.Generic);
        recursos.AfegirRecurs(roure.tipusMaterial.tipusMaterial, roure);
        // "pi" has roure's id 1, so the wood list keeps only roure.
        recursos.AfegirRecurs(EnumMaterial.Fusta, new DataRecurs("pi", 1, null, null, EnumArticle.Generic));
        recursos.AfegirRecurs(EnumMaterial.Carn, new DataRecurs("porc", 1, null, null, EnumArticle.Generic));
        Assert.Equal(new[] { roure }, Llista(recursos, "fusta"));
        Assert.Single(Llista(recursos, "carn"));

        // No wood resource has id 2, so nothing is removed.
        recursos.EliminarRecurs(EnumMaterial.Fusta, new DataRecurs("altre", 2, null, null, EnumArticle.Generic));
        Assert.Single(Llista(recursos, "fusta"));
        // Removal matches by id: "pi" with id 1 removes roure, and the meat list is untouched.
        recursos.EliminarRecurs(EnumMaterial.Fusta, new DataRecurs("pi", 1, null, null, EnumArticle.Generic));
        Assert.Empty(Llista(recursos, "fusta"));
        Assert.Single(Llista(recursos, "carn"));
    }

    [Theory]
    [InlineData(EnumMaterial.Fusta, false, true)]
    [InlineData(EnumMaterial.Mineral, false, true)]
    [InlineData(EnumMaterial.Termic, false, false)]
    [InlineData(EnumMaterial.Carn, true, false)]
    [InlineData(EnumMaterial.Agricultor, true, false)]
    [InlineData(EnumMaterial.Peix, true, false)]
    public void ElMaterialDiuSiEsComestibleODeConstruccio(EnumMaterial material, bool comestible, bool construccio)
    {
        Escena.Construir();
        TipusMaterial tm = Material(material);
        Assert.Equal((comestible, construccio), (tm.comestible, tm.construccio));
    }

    /// <summary>A material as a scene object: set inactive, then woken.</summary>
    private static TipusMaterial Material(EnumMaterial material)
    {
        var go = new GameObject("Material");
        // Inactive so the material type is set before Unity runs Awake on activation.
        go.SetActive(false);
        var tm = go.AddComponent<TipusMaterial>();
        tm.tipusMaterial = material;
        go.SetActive(true);
        return tm;
    }

    /// <summary>
    /// Reads the private list field named by the material, such as "fusta" or "carn", by
    /// reflection.
    /// </summary>
    private static List<DataRecurs> Llista(RecursosPersonatge r, string nom) =>
        (List<DataRecurs>)typeof(RecursosPersonatge).GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(r);
}
