/*
 * Resets and shows or hides two sets of log transforms when FreeRideTaskController raises its
 * static TurnOnLogs and TurnOffLogs events. Start records each log's starting local position and
 * rotation, but only in the Free regime. Both handlers first put every log back at its recorded
 * pose, then change its active state, so logs reappear stacked no matter where physics left them.
 */
using UnityEngine;

public class KirovetsSpawnLogs : MonoBehaviour
{
    public Transform trailer;
    public Transform trailer2;
    public Transform[] loggingTruckLogs;
    public Transform[] loggingTruckLogs2;

    private Vector3 initialTrailerPosition;
    private Vector3 initialTrailerPosition2;
    private Quaternion initialTrailerRotation;
    private Quaternion initialTrailerRotation2;

    private Vector3[] initialLogsPos;
    private Quaternion[] initialLogsRot;

    private Vector3[] initialLogsPos2;
    private Quaternion[] initialLogsRot2;

    // Use this for initialization
    void Start()
    {
        // The handlers are attached in every regime, before the regime check, while the starting
        // poses are recorded only in Free.
        FreeRideTaskController.TurnOffLogs += FreeRideTaskController_TurnOffLogs;
        FreeRideTaskController.TurnOnLogs += FreeRideTaskController_TurnOnLogs;
        if (PlayerData.GameRegime != GameRegime.Free)
        {
            return;
        }
        CacheInitialValues();
    }

    private void CacheInitialValues()
    {
        // Local values are stored, so each reset is relative to the log's parent and not to a
        // world position.
        initialTrailerPosition = trailer.localPosition;
        initialTrailerRotation = trailer.localRotation;

        initialTrailerPosition2 = trailer2.localPosition;
        initialTrailerRotation2 = trailer2.localRotation;

        initialLogsPos = new Vector3[loggingTruckLogs.Length];
        initialLogsRot = new Quaternion[loggingTruckLogs.Length];

        for (int i = 0; i < loggingTruckLogs.Length; i++)
        {
            initialLogsPos[i] = loggingTruckLogs[i].localPosition;
            initialLogsRot[i] = loggingTruckLogs[i].localRotation;
        }

        initialLogsPos2 = new Vector3[loggingTruckLogs2.Length];
        initialLogsRot2 = new Quaternion[loggingTruckLogs2.Length];

        for (int i = 0; i < loggingTruckLogs2.Length; i++)
        {
            initialLogsPos2[i] = loggingTruckLogs2[i].localPosition;
            initialLogsRot2[i] = loggingTruckLogs2[i].localRotation;
        }
    }

    private void FreeRideTaskController_TurnOffLogs()
    {
        // The reset runs before hiding, so logs are back in place when TurnOnLogs shows them
        // again.
        SetInitialTransforms();

        foreach (var log in loggingTruckLogs)
        {
            log.gameObject.SetActive(false);
        }

        foreach (var log in loggingTruckLogs2)
        {
            log.gameObject.SetActive(false);
        }
    }

    private void FreeRideTaskController_TurnOnLogs()
    {
        SetInitialTransforms();

        foreach (var log in loggingTruckLogs)
        {
            log.gameObject.SetActive(true);

        }

        foreach (var log in loggingTruckLogs2)
        {
            log.gameObject.SetActive(true);

        }
    }

    private void SetInitialTransforms()
    {
        // Each saved array is indexed in step with its log array, and lengths match because both
        // were sized from the same array when cached.
        for (int i = 0; i < loggingTruckLogs.Length; i++)
        {
            loggingTruckLogs[i].localPosition = initialLogsPos[i];
            loggingTruckLogs[i].localRotation = initialLogsRot[i];
        }

        for (int i = 0; i < loggingTruckLogs2.Length; i++)
        {
            loggingTruckLogs2[i].localPosition = initialLogsPos2[i];
            loggingTruckLogs2[i].localRotation = initialLogsRot2[i];
        }
    }
}
