/*
 * Flips toDay every halfCycle seconds (120 by default) of frame time; the timer restarts at zero,
 * so any overshoot is dropped.
 */
using UnityEngine;

public class DayNight : MonoBehaviour
{
    public static DayNight instance;

    public float halfCycle = 120f;
    public float colorTimer;
    public bool toDay;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        colorTimer += Time.deltaTime;
        if (colorTimer >= halfCycle)
        {
            colorTimer = 0;
            toDay = !toDay;
        }
    }
}
