/*
 * Settings panel with toggles for sound, music and two notification types. SetupSettingsPanel
 * clears the toggles' handlers, sets each toggle from the current settings, then attaches the
 * handlers, so no handler is attached while the states are set. Each handler reads its toggle's
 * state name and writes it back to the matching setting.
 */
using UnityEngine;
using System;

public class SettingsWindow : MonoBehaviour
{
    public UIStateToggleBtn soundToggle;
    public UIStateToggleBtn musicToggle;

    public UIStateToggleBtn energyNotesToggle;
    public UIStateToggleBtn leaveNotesToggle;

    public SpriteText Version;
    public UIButton closeButton;

    /// <summary>
    /// Fills the version label only if one is assigned.
    /// </summary>
    void Start()
    {
        if(Version != null)
            Version.text = "Version 2.1.7";
    }

    public void SetupSettingsPanel()
    {
        soundToggle.SetValueChangedDelegate(null);
        musicToggle.SetValueChangedDelegate(null);
        energyNotesToggle.SetValueChangedDelegate(null);
        leaveNotesToggle.SetValueChangedDelegate(null);


        if(SoundController.soundEnabled)
        {
            soundToggle.SetToggleState("Pressed");
        }
        else
        {
            soundToggle.SetToggleState("Released");
        }

        if(MusicController.musicEnabled)
        {
            musicToggle.SetToggleState("Pressed");
        }
        else
        {
            musicToggle.SetToggleState("Released");
        }

        // Notification toggles are set only when the handler singleton exists; otherwise they keep
        // whatever state they had.
        if (Singleton<RemoteNotificationHandler>.GetSingleton())
        {
            if (Singleton<RemoteNotificationHandler>.GetSingleton().GetEnergyNotificationsEnabled())
            {
                energyNotesToggle.SetToggleState("Pressed");
            }
            else
            {
                energyNotesToggle.SetToggleState("Released");
            }

            if (Singleton<RemoteNotificationHandler>.GetSingleton().GetLeaveNotificationsEnabled())
            {
                leaveNotesToggle.SetToggleState("Pressed");
            }
            else
            {
                leaveNotesToggle.SetToggleState("Released");
            }
        }

        soundToggle.SetValueChangedDelegate(OnSoundToggle);
        musicToggle.SetValueChangedDelegate(OnMusicToggle);

        energyNotesToggle.SetValueChangedDelegate(OnEnergyToggle);
        leaveNotesToggle.SetValueChangedDelegate(OnLeaveToggle);

        closeButton.SetValueChangedDelegate(OnCloseButton);
    }

    /// <summary>
    /// "Pressed" enables energy notifications and any other state disables them; with no handler
    /// singleton the toggle changes but nothing is stored.
    /// </summary>
    private void OnEnergyToggle(IUIObject toggle)
    {
        if (energyNotesToggle.StateName == "Pressed")
        {
            if (Singleton<RemoteNotificationHandler>.GetSingleton())
            {
                Singleton<RemoteNotificationHandler>.GetSingleton().SetEnergyNotificationsEnabled(true);
            }
        }
        else
        {
            if (Singleton<RemoteNotificationHandler>.GetSingleton())
            {
                Singleton<RemoteNotificationHandler>.GetSingleton().SetEnergyNotificationsEnabled(false);
            }
        }
    }

    /// <summary>
    /// Same rule as OnEnergyToggle, for leave notifications.
    /// </summary>
    private void OnLeaveToggle(IUIObject toggle)
    {
        if (leaveNotesToggle.StateName == "Pressed")
        {
            if (Singleton<RemoteNotificationHandler>.GetSingleton())
            {
                Singleton<RemoteNotificationHandler>.GetSingleton().SetLeaveNotificationsEnabled(true);
            }
        }
        else
        {
            if (Singleton<RemoteNotificationHandler>.GetSingleton())
            {
                Singleton<RemoteNotificationHandler>.GetSingleton().SetLeaveNotificationsEnabled(false);
            }
        }
    }

    /// <summary>
    /// Writes the flag only; no sound is updated here.
    /// </summary>
    private void OnSoundToggle(IUIObject toggle)
    {
        if(soundToggle.StateName == "Pressed")
        {
            SoundController.soundEnabled = true;
        }
        else
        {
            SoundController.soundEnabled = false;
        }
    }

    /// <summary>
    /// Unlike sound, music also calls UpdateMusic so the change takes effect at once.
    /// </summary>
    private void OnMusicToggle(IUIObject toggle)
    {
        if(musicToggle.StateName == "Pressed")
        {
            MusicController.musicEnabled = true;
        }
        else
        {
            MusicController.musicEnabled = false;
        }
        MusicController.Instance.UpdateMusic();
    }

    /// <summary>
    /// Marks the dialog inactive and destroys the window once the dismiss transition ends.
    /// </summary>
    void OnCloseButton(IUIObject btn)
    {
        Utility.DisableActiveDialog();
        GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
            Destroy(this.gameObject);
        });
        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }
}
