/*
 * Shakes the active camera of medCon by jittering its local position in a coroutine for a set
 * time, then puts it back. ShakingCamera starts the coroutine and records the rest position only
 * when no shake is running, and ShakeCam clears rutCam at the end so the next shake records it
 * afresh.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
    public MedielerController medCon;
    Coroutine rutCam;
    Vector3 originalPos;

    public void ShakingCamera(float duration, float magnitude)
    {
        // A shake that stops an earlier one keeps that one's original position.
        if(rutCam != null) { StopCoroutine(rutCam); }
        else { originalPos = medCon.CameraActiva.transform.localPosition; }
        rutCam =  StartCoroutine(ShakeCam(duration, magnitude));
    }

    IEnumerator ShakeCam(float duration, float magnitude)
    {
        float shakeDuration = 0f;
        while (shakeDuration < duration)
        {
            // Each axis offset falls in [-magnitude, magnitude]; with magnitude 0.1 the camera
            // moves at most 0.1 units along each local axis.
            float inX = Random.Range(-1f, 1f) * magnitude;
            float inY = Random.Range(-1f, 1f) * magnitude;
            float inZ = Random.Range(-1f, 1f) * magnitude;

            // The camera jitters around originalPos.
            medCon.CameraActiva.transform.localPosition = originalPos + new Vector3(inX, inY, inZ);
            shakeDuration += Time.deltaTime;
            yield return null;
        }
        medCon.CameraActiva.transform.localPosition = originalPos;
        rutCam = null;
    }
}
