using UnityEngine;
using UnityEngine.UI;

public class SliderKostil : MonoBehaviour {

    void OnEnable () {
        var fillArea = transform.FindChild("Fill Area");
        Slider slider = GetComponent<Slider>(); 
        slider.onValueChanged.AddListener((float val) => {
            // Below 0.02 the Fill Area is hidden, so a near-empty slider shows no fill at all.
            if (val < 0.02)
            {
                fillArea.gameObject.SetActive(false);
            }
            else
            {
                fillArea.gameObject.SetActive(true);
            }
        });
    }

    void OnDisable()
    {
        Slider slider = GetComponent<Slider>();
        // Removes every runtime listener on this slider, not only the one added in OnEnable.
        slider.onValueChanged.RemoveAllListeners();
    }
}
