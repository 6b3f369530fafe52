/*
 * Tests for the skill system of AtributsController and AtributsStruct, run in a scene built by
 * Escena.Construir and advanced with Host.RunFrames. Experience comes from messages sent to the
 * player (RecuperarAle, GuanyarFons) or from AdquirirPuntsHabilitat. The tests then read the base
 * values, the number labels, the AudioSource's last clip and the floating level-up markers. The
 * Theory cases fix the level arithmetic and the percentage bonus on a bare AtributsStruct. The
 * last case checks that a CheckPuntsDisponibles component hides its child button when its points
 * text reads 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The player's skills gain experience and levels, with the level-up sound, marker and labels; then the rules
/// the skills rest on.
/// </summary>
public class HabilitatsTests
{
    [Fact]
    public void RecuperarAleIGuanyarFonsPugenDeNivellAmbSoIMarcador()
    {
        Escena e = Escena.Construir();
        // One frame runs first, so the scene's components have had their first update before any
        // message arrives.
        Host.RunFrames(1);
        AtributsController at = e.Esser.atributs;
        AudioSource so = e.Jugador.GetComponent<AudioSource>();
        // Recuperacio 60 needs 70 experience a level; each breath gives 3.
        for (int i = 0; i < 23; i++)
        {
            e.Jugador.SendMessage("RecuperarAle");
        }
        // After 23 breaths the skill holds 69 of the 70 it needs, so the label still reads 60 and
        // no clip has played yet.
        Assert.Equal("60", at.numRecuperaçao.text);
        Assert.Null(so.lastPlayedClip);
        // The 24th breath brings it to 72, past 70: one level, the levelUp clip, and the
        // recuperacio marker shown at height 1.98.
        e.Jugador.SendMessage("RecuperarAle");
        Assert.Equal("61", at.numRecuperaçao.text);
        Assert.Equal("levelUp", so.lastPlayedClip.name);
        Assert.True(at.recuperacioUI3d.gameObject.activeSelf);
        Comu.Igual(new Vector3(0, 1.98f, 0), at.recuperacioUI3d.transform.position);
        // 50 frames is well under the marker's display time (over 140), so its hiding below comes
        // from the cardio marker replacing it.
        Host.RunFrames(50);

        // Cardio 40 needs 50; each GuanyarFons gives 1. Its marker takes the place of the other.
        for (int i = 0; i < 50; i++)
        {
            // Fifty messages at 1 each reach exactly the 50 needed, so cardio goes from 40 to 41
            // with nothing left over.
            e.Jugador.SendMessage("GuanyarFons");
        }
        Assert.Equal("41", at.numCardio.text);
        Assert.False(at.recuperacioUI3d.gameObject.activeSelf);
        Assert.True(at.cardioUI3d.gameObject.activeSelf);
        // Still shown at 140 frames and gone by 152, which brackets how long a marker stays up.
        Host.RunFrames(140);
        Assert.True(at.cardioUI3d.gameObject.activeSelf);
        Host.RunFrames(12);
        Assert.False(at.cardioUI3d.gameObject.activeSelf);
    }

    /// <summary>
    /// The need is ten per started block of ten levels: 10 below level 10, 20 from 10 to 19, 30
    /// from 20 to 29. For example, (8, 40) spends 10 to reach 9, 10 to reach 10 and 20 to reach 11,
    /// so nothing is left and there are 3 levels. (25, 29) stays short of 30.
    /// </summary>
    [Theory]
    [InlineData(5, 25, 7, 5, 2)]
    [InlineData(9, 10, 10, 0, 1)]
    [InlineData(8, 40, 11, 0, 3)]
    [InlineData(25, 29, 25, 29, 0)]
    public void LExperienciaNecessariaPujaCadaDeuNivells(int valor, int exp, int nouValor, int resta, int nivells)
    {
        var skill = new AtributsStruct(valor);
        // Setting the experience levels the skill up at once, so ValorBase and the remainder are
        // already updated when read.
        skill.ExperienciaAcumulada = exp;
        Assert.Equal(nouValor, skill.ValorBase);
        Assert.Equal(resta, skill.ExperienciaAcumulada);
        Assert.Equal(nivells, skill.GetNivellsNous());
        // GetNivellsNous returns the levels gained since the last call and then resets, so a
        // second call in a row gives 0.
        Assert.Equal(0, skill.GetNivellsNous());
    }

    /// <summary>
    /// The bonus is the percentage of the base, rounded up and added. For example, 15 at 10 % gives
    /// 1.5, rounded to 2, for 17; 20 at 50 % adds 10; 0 % leaves 7.
    /// </summary>
    [Theory]
    [InlineData(15, 10, 17)]
    [InlineData(20, 50, 30)]
    [InlineData(7, 0, 7)]
    public void LaBonificacioEsUnPercentArrodonitAmunt(int valor, int percent, int final)
    {
        var skill = new AtributsStruct(valor) { Bonificador = percent };
        Assert.Equal(final, skill.ValorFinal);
    }

    [Fact]
    public void ElsModificadorsSSumenPerClauISTreuen()
    {
        Escena e = Escena.Construir();
        AtributsController at = e.Esser.atributs;
        var fira = new modificadors { atributSkill = TipusAtributsEsserViu.força, idModificador = 1, modificadorNom = "fira", valor = 5 };
        var anell = new modificadors { atributSkill = TipusAtributsEsserViu.força, idModificador = 2, modificadorNom = "anell", valor = 3 };
        at.AfegirModificadorMedieler(fira, true);
        // Adding fira again under the same id counts twice, so strength 35 shows 35 + 5 + 5 + 3 =
        // 48 once the inventory refreshes the labels.
        at.AfegirModificadorMedieler(fira, true);
        at.AfegirModificadorMedieler(anell, true);
        e.Boto("Inventari");
        Assert.Equal("48", at.numForça.text);
        // Dexterity stays at 35 because every modifier here targets força.
        Assert.Equal("35", at.numDestresa.text);
        // Removing by id 1 takes away both fira additions, leaving 35 + 3 = 38.
        at.AfegirModificadorMedieler(fira, false);
        e.Boto("Inventari");
        e.Boto("Inventari");
        Assert.Equal("38", at.numForça.text);
    }

    [Fact]
    public void LEnemicTeElsSeusValorsIPujaSenseSoNiMarcador()
    {
        Escena e = Escena.Construir();
        // The prefab is instantiated, so the enemy's values come from that prefab and not from the
        // player.
        AtributsController enemic = Object.Instantiate(e.EnemicPrefab.gameObject).GetComponent<AtributsController>();
        AtributsController jugador = e.Esser.atributs;
        // The two arrays pair with skills by index: the enemy's value, then the player's, for each
        // skill.
        int[] valorsEnemic = { 30, 10, 55, 10, 25, 10, 30 }, valorsJugador = { 40, 60, 35, 35, 70, 70, 75 };
        TipusAtributsEsserViu[] skills =
        {
            TipusAtributsEsserViu.cardio, TipusAtributsEsserViu.recuperacio, TipusAtributsEsserViu.força, TipusAtributsEsserViu.destresa,
            TipusAtributsEsserViu.resistencia, TipusAtributsEsserViu.constitucio, TipusAtributsEsserViu.precisio
        };
        for (int i = 0; i < skills.Length; i++)
        {
            Assert.Equal(valorsEnemic[i], enemic.ObtenirHabilitats(TipusGrupSkill.Fisica, skills[i]).ValorBase);
            Assert.Equal(valorsJugador[i], jugador.ObtenirHabilitats(TipusGrupSkill.Fisica, skills[i]).ValorBase);
        }

        // Level 55 needs (5 + 1) × 10 = 60, so 60 experience gives exactly one level, to 56.
        enemic.AdquirirPuntsHabilitat(new AdaptativeSkillParameter
        {
            tGrupHabilitat = TipusGrupSkill.Fisica, tHabilitatAfectada = TipusAtributsEsserViu.força, experienciaHabilitat = 60
        });
        Assert.Equal(56, enemic.ObtenirHabilitats(TipusGrupSkill.Fisica, TipusAtributsEsserViu.força).ValorBase);
        // The enemy levels up with no clip played and without showing the player's strength
        // marker.
        Assert.Null(enemic.GetComponent<AudioSource>().lastPlayedClip);
        Assert.False(jugador.forçaUI3d.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("0", false)]
    [InlineData("2", true)]
    public void AmbZeroPuntsSAmaguenElsBotons(string punts, bool visibles)
    {
        Escena.Construir();
        var go = new GameObject("Punts");
        var text = go.AddComponent<Text>();
        go.AddComponent<CheckPuntsDisponibles>();
        var boto = new GameObject("Pujar");
        boto.transform.SetParent(go.transform);
        boto.AddComponent<Button>();
        // The text is set before OnTextChange is sent, so the component sees the new points. "0"
        // hides the child button and "2" shows it.
        text.text = punts;
        go.SendMessage("OnTextChange");
        Assert.Equal(visibles, boto.activeSelf);
    }
}
