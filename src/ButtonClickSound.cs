/*
 * Plays the click sound and calls Vibration.Vibrate with 10 when a button triggers PlaySound.
 */
using UnityEngine;

public class ButtonClickSound : MonoBehaviour 
{
    private string ClickSound = "Button - Click";
    public void PlaySound()
    {
        AudioController.PlaySound(ClickSound);
        Vibration.Vibrate(10);
    }
}
