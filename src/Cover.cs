/*
 * Runs the title screen. It shows the cover tween, sets the sound and music toggles off when the
 * saved volumes are 0, and turns toggle changes into volume 1 or 0. It also opens and closes the
 * settings panel, and sends the player to Help on the first play and to Garage after that.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
public class Cover : MonoBehaviour
{
    public Toggle music;
    public Toggle sound;
	// Use this for initialization
    void Start()
    {
        UITween.ShowTween("Cover");

        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
            
        }

        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }

        Main.Sington();
        
    }
    public void OnSound(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
    }
    public void OnMusic(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }
    bool isSettingOpen;
    /// <summary>
    /// isSettingOpen tracks the panel so one button both opens and closes it.
    /// </summary>
    public void OnSetting()
    {
        if (!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }

    }

    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2);
    }
    public void OnPlayer()
    {
        // The key is 0 until set, so only the first press goes to Help; it is then set to 1 and
        // later presses load Garage.
        if (PlayerPrefs.GetInt("FristTime", 0) == 0)
        {
            ChangeScene.StartChange("Help", 2);

            PlayerPrefs.SetInt("FristTime", 1);
        }
        else
        {
            Loading.LoadScene("Garage", "Loading");
        }
    }
}
