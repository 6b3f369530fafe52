using UnityEngine;
using Xunit;

/// <summary>
/// The shop's article for sale, the client standing in the shop and the purchase; then the tier odds, the category's
/// colour, combo and materials, and the outline.
/// </summary>
public class BotigaTests
{
    [Fact]
    public void LaBotigaPosaUnArticleALaVendaIElClientLaTroba()
    {
        Escena e = Escena.Construir();
        Host.RunFrames(2);
        GameObject article = e.Botiga.article;
        var categoria = article.GetComponent<CategoriaObjecte>();
        Assert.Equal(e.Botiga.GetComponent<Magatzem>().article[(int)categoria.classeObjecte].name + "(Clone)", article.name);
        Assert.True(article.transform.parent == null);
        Comu.Igual(new Vector3(-15, 1, 10), article.transform.position);
        Assert.True(article.GetComponent<Rigidbody>().isKinematic);
        Assert.True(categoria.enVenta);

        // The physics' trigger contacts of the medieler: another trigger first, then the shop's.
        var client = e.Jugador.GetComponent<ShopClient>();
        Collider botiga = e.Botiga.GetComponent<Collider>(), zona = e.ZonaEnemics.GetComponent<Collider>();
        e.Jugador.SendMessage("OnTriggerStay", zona);
        Assert.True(client.shop == null);
        e.Jugador.SendMessage("OnTriggerStay", botiga);
        e.Jugador.SendMessage("OnTriggerStay", zona);
        Assert.Same(e.Botiga, client.shop);
        e.Jugador.SendMessage("OnTriggerExit", botiga);
        Assert.True(client.shop == null);

        // E on the article in reach buys it: its cost leaves the floodies (no drain here), the buy sound plays.
        SandClock rellotge = e.Esser.GetFloodies();
        rellotge.consumeixArena = false;
        float floodies = rellotge.GetCurrentFloodies();
        e.Medieler.PickUpWeaponsController().SendMessage("OnTriggerEnter", article.GetComponent<Collider>());
        e.Tecla(KeyCode.E);
        Assert.Equal(floodies - categoria.FloodiesCost, rellotge.GetCurrentFloodies());
        Assert.False(categoria.enVenta);
        Assert.Equal("comprar", Cops.So(e.Jugador.transform));
    }

    /// <summary>A seed whose first Random.Range(0, 100) gives tirada.</summary>
    private static int Llavor(int tirada)
    {
        for (int llavor = 0; ; llavor++)
        {
            Random.InitState(llavor);
            if (Random.Range(0, 100) == tirada)
            {
                return llavor;
            }
        }
    }

    [Fact]
    public void CadaFranjaDonaLaSevaCategoriaColorICombo()
    {
        Escena e = Escena.Construir();
        GameObject[] articles = e.Botiga.GetComponent<Magatzem>().article;
        for (int i = 0; i < articles.Length; i++)
        {
            articles[i].GetComponentInChildren<MeshRenderer>().sharedMaterial.color = new Color(0.1f * i, 0.2f, 0.3f, 1);
        }
        Color[] colors = { Color.white, Color.green, Color.blue, Color.red, Color.yellow };
        // The roll of 0 to 99 and the tier it gives; MaxCombo runs 3 to 7 with the tier.
        foreach (var (tirada, nivell) in new[] { (49, 0), (50, 1), (74, 1), (75, 2), (89, 2), (90, 3), (96, 3), (97, 4), (99, 4) })
        {
            Random.InitState(Llavor(tirada));
            e.Botiga.InstanciarCategoriaRandom();
            var categoria = e.Botiga.article.GetComponent<CategoriaObjecte>();
            Assert.Equal((TipusCategoriaObjecte)nivell, categoria.classeObjecte);
            Assert.Equal(colors[nivell], categoria.GetColorClasse());
            Assert.Equal(nivell + 3, categoria.MaxCombo());

            // The part's first slot is now a private outline copy that keeps the base colour; the prefab's stays.
            Material original = articles[nivell].GetComponentInChildren<MeshRenderer>().sharedMaterial;
            Material copia = e.Botiga.article.GetComponentInChildren<MeshRenderer>().sharedMaterial;
            Assert.Equal(original.color, copia.GetColor("_ColorBase"));
            Assert.Equal(colors[nivell], copia.GetColor("_ColorObject"));
            Assert.Equal(0.8f, copia.GetFloat("_Potencia"));
            Assert.Equal(default, original.GetColor("_ColorObject"));
        }

        // The outline of the last article only, on and off.
        var seleccio = e.Botiga.article.GetComponent<ObjecteSeleccionable>();
        Material material = e.Botiga.article.GetComponentInChildren<MeshRenderer>().sharedMaterial;
        Assert.Equal(0, material.GetInt("_ActivarOutline"));
        seleccio.ActivarOutline(1);
        Assert.Equal(1, material.GetInt("_ActivarOutline"));
        Assert.Equal(0, e.Arma.GetComponentInChildren<MeshRenderer>().sharedMaterial.GetInt("_ActivarOutline"));
        seleccio.ActivarOutline(0);
        Assert.Equal(0, material.GetInt("_ActivarOutline"));
    }
}
