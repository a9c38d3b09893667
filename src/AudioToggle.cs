/*
 * Keeps a UI Toggle in step with the music, sound or vibration setting, shown inverted: the toggle
 * is on when the setting is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AudioToggle : MonoBehaviour 
{
    public enum Toggles
    {
        Music,
        Sounds,
        Vibro
    }

    public Toggles ToggleType;
    private Toggle toggle_cmp;
    
    void Start()
    {
        toggle_cmp = GetComponent<Toggle>();

        bool isOn = false;
        switch (ToggleType)
        { 
            case Toggles.Music:     isOn = !GameSettings.IsMusicEnabled();  break;
            case Toggles.Sounds:    isOn = !GameSettings.IsSoundsEnabled();  break;
            case Toggles.Vibro:     isOn = !GameSettings.IsVibroEnabled();  break;
        }
        var onValChanged = toggle_cmp.onValueChanged;
        // An empty event is swapped in while isOn is set, so the initial sync fires no listeners,
        // such as Action writing the value back; the original listeners are then restored.
        toggle_cmp.onValueChanged = new Toggle.ToggleEvent();
        toggle_cmp.isOn = isOn;
        toggle_cmp.onValueChanged = onValChanged;
    }

    public void Action(bool param)
    {
        Debug.Log("Toggle action = " + ToggleType.ToString());
        switch (ToggleType)
        {
            case Toggles.Music:     GameSettings.EnableMusic(!param);   break;
            case Toggles.Sounds:    GameSettings.EnableSounds(!param);  break;
            case Toggles.Vibro:     GameSettings.EnableVibro(!param);   break;
        }
    }
}
