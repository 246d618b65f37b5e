/*
 * Lets the player pick one of three control schemes. The choice is saved under "CtrlType", which
 * CarParkUICtrl.FreashCtrl reads in the level, and the marker in yess at that index is shown.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {
    public GameObject[] yess;
    public int nowChoose;
	// Use this for initialization
	void Start () {
        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
        Freash();
	}

    void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        // Choose1 to Choose3 set 0 to 2, so yess needs at least three entries.
        yess[nowChoose].SetActive(true);
    }

    public void Choose1()
    {
        nowChoose=0;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

}
