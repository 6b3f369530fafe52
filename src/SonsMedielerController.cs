/*
 * Plays a character's sound effects through the AudioSource on its own object, and forwards fade
 * requests to a SoFloodiesView on the same object. Each method picks its clip from a bool, or at
 * random from an array, and plays it as a one-shot at vol.
 */
using UnityEngine;

public class SonsMedielerController : SoObjecte
{

    public AudioClip[] rebreCops;
    public AudioClip[] rebreCopsForts;
    public AudioClip[] armesPunys;
    public AudioClip defensaEscut;
    public AudioClip equiparArma;
    public AudioClip llençarArma;

    public AudioClip petjadaDreta;
    public AudioClip petjadaEsquerra;
    public AudioClip desmembrar;
    public AudioClip levelUp;
    public AudioClip buyArticle;

    private SoFloodiesView soFloodies;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
        soFloodies = GetComponent<SoFloodiesView>();
    }

    public void ArmesPunysPlay()
    {
        // Random.Range with ints excludes the upper bound, so three clips give an index of 0, 1 or
        // 2.
        PlaySo(armesPunys[Random.Range(0, armesPunys.Length)]);
    }

    public void ComprarArticle()
    {
        PlaySo(buyArticle);
    }

    public void RebreCopsPlay(bool fort)
    {
        if (!fort) 
        { 
            PlaySo(rebreCops[Random.Range(0, rebreCops.Length)]);
        }
        else
        {
            PlaySo(rebreCopsForts[Random.Range(0, rebreCopsForts.Length)]);
        }

    }


    public void EnterFloodiesView()
    {
        // Requires a SoFloodiesView on this object; SortirFloodiesView checks for one first.
        soFloodies.FloodiesViewIn();
    }

    public void SortirFloodiesView()
    {
        if (soFloodies != null)
            soFloodies.FloodiesViewOut();
    }

    public void PujantDeNivell()
    {
        PlaySo(levelUp);
    }

    public void TrepitjaTerraPlay(bool dreta)
    {
        if (dreta)
        {
            PlaySo(petjadaDreta);
        }
        else
        {
            PlaySo(petjadaEsquerra);
        }
    }

    public void EquiparArmaPlay()
    {
        PlaySo(equiparArma);
    }

    public void LlençarArmaPlay()
    {
        PlaySo(llençarArma);
    }

    public void DefensaEscutPlay()
    {
        PlaySo(defensaEscut);
    }
    public void DesmembrarPlay()
    {
        PlaySo(desmembrar);
    }
}
