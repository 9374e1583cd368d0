using UnityEngine;

/// <summary>
/// Counts the run's time down; when it runs out the run is lost.
/// </summary>
public class Timer : MonoBehaviour
{
    public float residualTime;
    public bool timerActive;

    void Update()
    {
        if (!timerActive)
        {
            return;
        }
        residualTime -= Time.deltaTime;
        if (residualTime > 0)
        {
            return;
        }
        residualTime = 0;
        timerActive = false;
        if (PlayerData.GameRegime == GameRegime.Free)
        {
            GameManager.instance.FreeRideTaskLose();
            GameManager.instance.loseFreeRideTask.SetActive(true);
        }
        else
        {
            GameManager.instance.GameOver();
        }
    }
}
