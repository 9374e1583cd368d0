/*
 * Pauses the game, shows the win panel with its sound and animation, then counts the shown reward
 * up from 0 over one real-time second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinScreen : MonoBehaviour
{
    public Text money;
    public Animator anim;
    private int reward;

    private float money_anim_time = 1f;

    [ContextMenu("Show")]
    public void Show(int reward)
    {
        GameManager.instance.Pause();
        gameObject.SetActive(true);
        AudioManager.instance.PlaySound("win");
        this.reward = reward;
        anim.Play("WinScreen");
        AE_ShowMoney();
    }

    public void AE_ShowMoney()
    {
        StartCoroutine("cr_MoneyTick");
    }

    /// <summary>
    /// Unscaled time keeps counting while the game is paused. Each frame shows reward × elapsed
    /// fraction, truncated, e.g. 1000 at 0.25 s shows 250; the final line sets the exact reward
    /// because the loop stops before reaching 100%.
    /// </summary>
    private IEnumerator cr_MoneyTick()
    {
        float t = 0;
        int val_at_tick = 0;
        while (t < money_anim_time)
        {
            float percent = t / money_anim_time;
            val_at_tick = (int)(reward * percent);
            money.text = val_at_tick.ToString();
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        money.text = reward.ToString();
    }
}
