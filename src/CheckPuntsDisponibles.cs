/*
 * When this object's Text reads exactly "0", deactivates every active child Button's GameObject;
 * nothing here re-enables them.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPuntsDisponibles : MonoBehaviour
{
    public void OnTextChange()
    {
        if(this.GetComponent<Text>().text == "0")
        {
            Button[] botons = GetComponentsInChildren<Button>();
            foreach(Button b in botons)
            {
                b.gameObject.SetActive(false);
            }
        }
    }
}
