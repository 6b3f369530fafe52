using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
    public MedielerController medCon;
    Coroutine rutCam;

    public void ShakingCamera(float duration, float magnitude)
    {
        // Stopping an earlier shake skips its restore step, so the new shake captures an already
        // displaced position as its original.
        if(rutCam != null) { StopCoroutine(rutCam); }
        rutCam =  StartCoroutine(ShakeCam(duration, magnitude));
    }

    IEnumerator ShakeCam(float duration, float magnitude)
    {
        // Sha de guardar la posicio original de la camara.
        Vector3 originalPos = medCon.CameraActiva.transform.localPosition;

        float shakeDuration = 0f;
        while (shakeDuration < duration)
        {
            float inX = Random.Range(-1f, 1f) * magnitude;
            float inY = Random.Range(-1f, 1f) * magnitude;
            float inZ = Random.Range(-1f, 1f) * magnitude;

            // Offsets replace the position instead of adding to it, so the camera jitters around
            // the parent's origin, not around originalPos.
            medCon.CameraActiva.transform.localPosition = new Vector3(inX, inY, inZ);
            shakeDuration += Time.deltaTime;
            yield return null;
        }
        medCon.CameraActiva.transform.localPosition = originalPos;
    }
}
