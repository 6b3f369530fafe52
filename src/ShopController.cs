/*
 * On Awake, spawns one random article from the Magatzem on the same object at posicio. The article
 * is made kinematic, marked for sale and detached from any parent.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    Magatzem MagatzemsShop;

    public Transform posicio;

    public GameObject article;

    void Awake()
    {
        MagatzemsShop = GetComponent<Magatzem>();
        InstanciarCategoriaRandom();
    }


    public void InstanciarCategoriaRandom()
    {
        // The weights are: 0–49 gives slot 0 (50%), 50–74 slot 1 (25%), 75–89 slot 2 (15%), 90–96
        // slot 3 (7%) and 97–99 slot 4 (3%).
        int randomizatorCategoria = Random.Range(0, 100);

        if (randomizatorCategoria < 50)
            article = Instantiate(MagatzemsShop.article[0]);
        else if (randomizatorCategoria < 75)
            article = Instantiate(MagatzemsShop.article[1]);
        else if (randomizatorCategoria < 90)
            article = Instantiate(MagatzemsShop.article[2]);
        else if (randomizatorCategoria < 97)
            article = Instantiate(MagatzemsShop.article[3]);
        else
            article = Instantiate(MagatzemsShop.article[4]);

        Debug.Log("Instanciar un nou element del magatzem!!! : " + article.gameObject.name);

        article.transform.position = posicio.position;
        // The prefab needs a Rigidbody and a CategoriaObjecte in its children.
        article.GetComponentInChildren<Rigidbody>().isKinematic = true;
        article.GetComponentInChildren<CategoriaObjecte>().enVenta = true;
        article.transform.SetParent(null);
    }
}
