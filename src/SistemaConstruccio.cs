/*
 * Lets the player place BuildObject prefabs on a grid aimed by a mouse raycast. EstaConstruint
 * switches build mode, and entering it spawns the preview of the first construibles entry once.
 * While building, each Update raycasts, snaps the hit point to the grid, and moves and rotates the
 * preview. Releasing Fire1 instantiates the prefab at the position captured while the button was
 * held, but only if the preview's PreviewObject reports EsConstruible. Outside build mode, Update
 * destroys the preview.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BuildObject
{
    public string name;
    /// <summary>
    /// Must carry a PreviewObject, because ShowPreview and Construir read it from the spawned copy.
    /// </summary>
    public GameObject preview;
    public GameObject prefab;
    public int gold;
}
public class SistemaConstruccio : MonoBehaviour
{

    public List<BuildObject> construibles = new List<BuildObject>();
    public float offset = 1;
    public float gridSize = 1;
    public BuildObject objecteActual;
    private GameObject previewActiu;
    private Vector3 posicioActual;
    private Vector3 posicioDefinitiva;
    private Vector3 rotacioActual;
    public Transform previewActual;
    public Camera cam;
    public RaycastHit hit;
    public LayerMask layer;

    private bool estaConstruint;
    private bool previewActivat = true;

    void Start()
    {
        // Needs at least one entry; a preview is spawned here, and unless building has started,
        // the first Update destroys it.
        objecteActual = construibles[0];
        CanviaConstruibleActual();
    }

    void Update()
    {
        if (estaConstruint)
        {
            StartPreview();

            if (Input.GetButtonUp("Fire1"))
            {
                Construir();
            }
        }
        else
        {
            Destroy(previewActiu);
        }
    }

    public void EstaConstruint(bool construint)
    {
        estaConstruint = construint;

        if (construint)
        {
            ActivarPreview();
        }
        else
        {
            // Lets the next EstaConstruint(true) spawn a fresh preview of the first entry.
            previewActivat = true;
        }
    }

    private void ActivarPreview()
    {
        // Keeps a second preview from spawning when build mode is entered again without leaving
        // it.
        if (previewActivat)
        {
            objecteActual = construibles[0];
            CanviaConstruibleActual();
            previewActivat = false;
        }
    }

    public void CanviaConstruibleActual()
    {
        previewActiu = Instantiate(objecteActual.preview, posicioActual, Quaternion.Euler(rotacioActual));
        previewActual = previewActiu.transform;
    }
 
    public void StartPreview()
    {

        
        Ray r = cam.ScreenPointToRay(Input.mousePosition);

        // The ray starts at the camera with the mouse direction, reaches 1000 units and sees only
        // the layer mask; hitting this object itself leaves the preview where it is.
        if (Physics.Raycast(cam.transform.position, r.direction, out hit, 1000, layer))
        {
            if (hit.transform == transform)
            {
                return;
            }
            else
            {
                ShowPreview(hit);
            }

        }
    }

    public void RotarObjecte()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            // Each press turns by 90° about Y, and keys are read only while the ray hits
            // something.
            rotacioActual += new Vector3(0, 90, 0);
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            rotacioActual -= new Vector3(0, 90, 0);
        }
    }

    public void ShowPreview(RaycastHit raycastHit)
    {
        // Snaps to points offset + k × gridSize: with offset 1 and gridSize 2, x = 4.3 goes 3.3,
        // 1.65, 2, 4, then 5.
        posicioActual = raycastHit.point;
        posicioActual -= Vector3.one * offset;
        posicioActual /= gridSize;
        posicioActual = new Vector3(Mathf.Round(posicioActual.x), Mathf.Round(posicioActual.y), Mathf.Round(posicioActual.z));
        posicioActual *= gridSize;
        posicioActual += Vector3.one * offset;
        RotarObjecte();

        // While Fire1 is held, the preview stops following the cursor and its position is captured
        // for Construir, which runs when the button is released.
        if (Input.GetButton("Fire1"))
        {
            previewActual.GetComponent<PreviewObject>().ColocantElement(true);
            posicioDefinitiva = previewActual.position;
        }
        else
        {
            previewActual.GetComponent<PreviewObject>().ColocantElement(false);
            previewActual.localEulerAngles = rotacioActual;
            previewActual.position = posicioActual;
        }
    }

    public void Construir()
    {
        
        if (previewActual.GetComponent<PreviewObject>().EsConstruible)
        {
           Instantiate(objecteActual.prefab, posicioDefinitiva, Quaternion.Euler(rotacioActual));
        }
        
    }
}
