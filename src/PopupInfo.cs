/*
 * Shows text on a white label, then fades the label and deactivates the object. Show ignores calls
 * while the object is visible and waits show_time scaled seconds before fading.
 * ShowTimeIndependent restarts at once and counts unscaled time, so it still runs with timeScale
 * at zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopupInfo : MonoBehaviour {
	public Text label;
	public float show_time;
	public float flash_time;

	public void Show(string text)
	{
		if (gameObject.activeSelf) {
			return;
		}
		gameObject.SetActive(true);
		StopAllCoroutines();
		label.text = text;
		StartCoroutine("cr_Show");
	}

	public void ShowTimeIndependent(string text)
	{
		gameObject.SetActive(true);
		label.text = text;
		StopAllCoroutines();
		label.text = text;
		StartCoroutine ("cr_ShowTimeIndependent");
	}
	
	IEnumerator cr_ShowTimeIndependent()
	{
		Color col = Color.white;
		float t = show_time;
		
		label.color = col;
		yield return null;
		while(t > 0)
		{
			yield return null;
			t -= Time.unscaledDeltaTime;
			// With show_time 3 and flash_time 1, alpha stays clamped opaque until t drops below 1.
			col.a = t/flash_time;
			label.color = col;
		}
		gameObject.SetActive(false);
	}

	IEnumerator cr_Show()
	{
		Color col = Color.white;
		float t = show_time;
		
		label.color = col;
		yield return new WaitForSeconds(show_time);
		while(t > 0)
		{
			yield return null;
			t -= Time.deltaTime;
			col.a = t/flash_time;
			label.color = col;
		}
		gameObject.SetActive(false);
	}
}
