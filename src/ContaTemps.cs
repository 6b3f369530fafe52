using UnityEngine;

public class ContaTemps
{
    public bool countdown = true;
    float time;


    public bool ContaSegons(int waitSec)
    {
        if (countdown)
        {
            // Time adds up over the calls, one a frame, until waitSec seconds have passed.
            time += Time.deltaTime;
            if (time < waitSec) { return false; }
            countdown = false;
        }
        return true; 
    }
}
