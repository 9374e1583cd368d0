/*
 * Shows a message popup. A Show call fills the texts and sets show. The popup then waits on timer,
 * 1 s unless ShowPopupTimed sets it, and slides upward until its anchored y reaches 722. There it
 * clears show, deactivates itself, and goes back to the origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour {

    public bool show;
    public Text message;
    public Text money;

    private float timer = 1.0f;
	
	// Update is called once per frame
	void Update () {

        // Any pause hides the popup at once and skips the rest of the frame.
        if (Time.timeScale == 0.0f)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (GetComponent<RectTransform>().anchoredPosition.y >= 722f)
        {
            show = false;
            this.gameObject.SetActive(false);
        }

        if (show == true)
        {
            this.gameObject.SetActive(true);
            if (timer <= 0f)
            {
                // down times a negative deltaTime points up, at 400 units per second.
                transform.Translate(Vector3.down * 400f * -Time.deltaTime);
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
        else
        {
            // While hidden, the timer and position are reset so that the next show starts fresh.
            timer = 1.0f;
            GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
	}

    public void ShowPopup(string mes, int mon)
    {
        message.text = mes;
        money.text = mon.ToString();
        show = true;
    }

    public void ShowPopup(string mes)
    {
        message.text = mes;
        // The money text is optional here, while ShowPopup(string, int) always writes to it.
        if(money != null)
        {
            money.text = string.Empty;
        }
        show = true;
    }

    public void ShowPopupTimed(string mes, int time)
    {
        message.text = mes;
        // The wait is in whole seconds, so 3 holds the popup for 3 s before it slides away.
        timer = time;
        if (money != null)
        {
            money.text = string.Empty;
        }
        show = true;
    }

}
