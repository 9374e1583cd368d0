using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text that rises over the car and goes back to the pool.
/// </summary>
public class InGamePopup : MonoBehaviour
{
    public Text text;
    public float lifeTime = 1.5f;
    public float speed = 1f;

    float timer;

    public void Show(Vector3 position, Color color, string message, int value)
    {
        transform.position = position;
        text.color = color;
        text.text = value == 0 ? message : message + " " + value;
        timer = lifeTime;
    }

    void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            MonoPull.Instance.Return(gameObject);
        }
    }
}
