using UnityEngine;
/// <summary>
/// Plays the menu's sounds through the AudioSource set in the Inspector.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource clickSound;

    public void playClickSound()
    {
        clickSound.Play();
    }
}
