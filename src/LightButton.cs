/*
 * Toggles a light object and an indicator image, saving the on/off choice in PlayerPrefs under
 * OpenLight so it lasts between sessions. Init runs half a second after start and reads the saved
 * value, where 0 or missing means off. It falls back to the light held by CarParkGameRule,
 * retrying every 0.5 seconds until one exists.
 */
using UnityEngine;

public class LightButton : MonoBehaviour
{
    //开光图片
    public Transform freash;
    public GameObject light;

    public bool isOpen = true;
    // Use this for initialization
    void Start()
    {
        Invoke("Init", 0.5f);
    }
    public void Init()
    {
        if (PlayerPrefs.GetInt("OpenLight", 0) == 0)
        {
            isOpen = false;
        }
        else
        {
            isOpen = true;
        }

        if (light == null)
        {
            light = CarParkGameRule.single.light;
        }
        if (light == null)
        {
            // Returning here delays applying the saved state until a light is found.
            Invoke("Init", 0.5f);
            return;
        }

        if (isOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }
    /// <summary>
    /// 开关
    /// </summary>
    public void Click()
    {
        if (isOpen)
        {
            // Click flips the state, saves it, then applies it the same way Init does.
            isOpen = false;
            PlayerPrefs.SetInt("OpenLight", 0);
        }
        else
        {
            isOpen = true;
            PlayerPrefs.SetInt("OpenLight", 1);
        }

        if (isOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }
    private void Open()
    {
        freash.transform.localScale = new Vector3(1, 1, 1);
        Invoke("FreashImage", 0.2f);
        if (light)
        {
            light.SetActive(true);
        }

    }
    private void FreashImage()
    {
    }
    private void Close()
    {
        CancelInvoke("FreashImage");
        // A zero x scale hides the indicator, and Open sets it back to one.
        freash.transform.localScale = new Vector3(0, 1, 1);
        if (light)
        {
            light.SetActive(false);
        }
    }
}
