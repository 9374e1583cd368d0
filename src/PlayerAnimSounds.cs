/*
 * Public methods that restart the hydraulic sound clip on the audio manager or stop it.
 */
using UnityEngine;

public class PlayerAnimSounds : MonoBehaviour
{
    public void PlayTowSound()
    {
        AudioManager.instance.StopSoundClip();
        AudioManager.instance.PlaySoundClip("hydraulic", true);
    }

    public void StopTowSound()
    {
        AudioManager.instance.StopSoundClip();
    }
}
