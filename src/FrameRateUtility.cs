/*
 * Counts Update calls over each accumulated second and publishes the count in the static
 * FrameRate, which every instance writes to.
 */
using UnityEngine;

public class FrameRateUtility : MonoBehaviour
{

    public static int FrameRate;
    private int Counter;
    private float Timer;


    public void Update()
    {
        Timer += Time.deltaTime;
        // The frame that crosses one second is not counted, and any time past one second is
        // dropped when Timer resets.
        if (Timer >= 1)
        {
            Timer = 0;
            FrameRate = Counter;
            Counter = 0;
        }
        else
            ++Counter;

    }
}
