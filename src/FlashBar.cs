/*
 * Pulses the attached Image between its starting color and colorFlash while needFlash is set, and
 * puts the starting color back once needFlash is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashBar : MonoBehaviour
{

    public bool needFlash;
    public Color colorFlash;
    private Image image;
    private float timer;
    private bool up;
    private Color startColor;
    private bool flashed;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
        timer = 0f;
        startColor = image.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (needFlash == true)
        {
            // flashed records that flashing ran, so startColor is restored only once after it
            // stops.
            flashed = true;
            if (up)
            {
                timer = timer + Time.deltaTime;
                // timer climbs to 0.6 s, so the color moves fully to colorFlash in 0.6 s and back
                // in another 0.6 s.
                image.color = Color.Lerp(startColor, colorFlash, timer / 0.6f);

                if (timer >= 0.6f)
                {
                    up = false;
                }
            }
            else
            {
                // up starts false, so on the first flashing frame timer goes below zero. Lerp
                // clamps that to startColor, and the next frame begins climbing.
                timer = timer - Time.deltaTime;
                image.color = Color.Lerp(startColor, colorFlash, timer / 0.6f);

                if (timer <= 0f)
                {
                    up = true;
                }
            }
        }
        else
        {
            if (flashed == true)
            {
                image.color = startColor;
                flashed = false;
            }
        }
    }
}
