using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class FrameRateManager : MonoBehaviour
    
{
    //Sets target frame rate
    public float TargetFrameRate = 60.0f;
    
    //Ignore Frame Rate above this value.
    [Header("Frame Settings")]
    private int MaxRate = 9999;
    
    private float currentFrameTime;

    // The manager kept from the first load; the copy in a reloaded scene removes itself.
    private static FrameRateManager instance;
 
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        //Will not destroy this object when Scene Manager is called.
        DontDestroyOnLoad(this);
        
        //Disabling Vsync.
        QualitySettings.vSyncCount = 0;
        //Maximum target is in Application class.
        Application.targetFrameRate = MaxRate;
 
        currentFrameTime = Time.realtimeSinceStartup;
        
        //call co-routine.
        StartCoroutine("WaitForNextFrame");
 
    }

    IEnumerator WaitForNextFrame()
    {
        while(true)
        {
            yield return new WaitForEndOfFrame();
            // Deadlines advance from a fixed start on unscaled real time, so pausing does not
            // change pacing.
            currentFrameTime += 1.0f / TargetFrameRate;
            float t = Time.realtimeSinceStartup;
            // Sleeps until 10 ms before the deadline, then spins for precision; at 60 fps each
            // deadline is 1/60 ≈ 16.7 ms after the last.
            float sleepTime = currentFrameTime - t - 0.01f;
            if (sleepTime > 0)
                Thread.Sleep((int)(sleepTime * 1000));
            while (t < currentFrameTime)
                t = Time.realtimeSinceStartup;
        }
    }
    
}
