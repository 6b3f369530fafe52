using UnityEngine;

public class ContaTemps
{
    public bool countdown = true;
    float time;
    int waitTime;


    public bool ContaSegons(int waitSec)
    {
        if (countdown)
        {
            time = 0;
            do
            {
                time += Time.deltaTime;
                // time % waitSec is never above time, so the loop always ends after one pass;
                // waitSec 0 gives NaN, which ends it too.
                waitTime = (int)(time % waitSec);
            } while (time < waitTime);
            countdown = false;
        }
        return true; 
    }
}
