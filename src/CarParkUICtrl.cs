/*
 * Drives the in-level HUD and overlay panels for CarParkGameRule. Each frame it redraws the
 * remaining time as mm:ss, and it shows the control scheme stored under "CtrlType". It opens the
 * pause, win and fail panels through UITween, fills in the win bonus texts, animates the money
 * bar, and flies coin images from a world position to a target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarParkUICtrl : MonoBehaviour {
    public CarParkGameRule gameRule;
    public Text gameTimeText;
    public Text goodText;
    public Text infoText;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;
    public Text starInfo;
    public Text timeInfo;
    public Text otherBonus;
    public Text otherInfo;
    public Image moneybar;
    public Text nowGetMoneytxt;

    public Image[] moneyEffectIamges;
    public Transform effextMovetarget;
    public GameObject blackmask;

    
    void Start()
    {
        // Removes the start-up black mask half a second after the scene starts.
        GameObject.Destroy(blackmask, 0.5f);

        FreashCtrl();
    }
    public bool isShowFail;

    public GameObject[] ctrls;

    public Text bestTime;

    public Image ploughPessentImage;


    public Text ploughText;
	
    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }
    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");
        // The panel is deactivated 1 s later so the hide tween can play first.
        DOVirtual.DelayedCall(1, ()=> {
            pause.SetActive(false);
        });
    }
    public void OpenFail()
    {
        // isShowFail keeps a repeated call from replaying the fail tween.
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
       
    }
    /// <summary>
    /// Hides every control scheme, then shows the one at the saved index (default 0); the index
    /// must be within ctrls.
    /// </summary>
    public void FreashCtrl()
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(false);
        }
        ctrls[PlayerPrefs.GetInt("CtrlType", 0)].SetActive(true);
    }
    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }
    public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB)
    {
        starBonue.text = "" + starB;
        timeBonus.text = "" + timeB;
        totalBonus.text = "" + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
    }

    /// <summary>
    /// The total shown is the sum of all three bonuses.
    /// </summary>
    public void SetWinInfo(int starB, int timeB, int otherB, string starsinfoB, string timeinfoB,string otherinfoB)
    {
        starBonue.text = "" + starB;
        timeBonus.text = "" + timeB;
        totalBonus.text = "" + (starB + timeB+otherB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
        otherBonus.text = "" + otherB;
        otherInfo.text = "" + otherinfoB;
    }

	// Update is called once per frame
	void Update () {
        FreashTime();
        
	}

    public void ShowInfo(string info)
    {
        infoText.text = info;
    }

    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }

    public void SetMoneyBar(int nowmoney,int totalmoney)
    {
        // Animates the fill to the ratio over 0.3 s: 3 of 10 gives 0.3.
        moneybar.DOFillAmount((float)nowmoney / totalmoney, 0.3f);
        nowGetMoneytxt.text = nowmoney + "/" + totalmoney;
    }

    void FreashTime()
    {
        // 125.7 s gives minute 2 and second 5, shown as "02:05".
        int minute = (int)(gameRule.time / 60);
        int second = (int)(gameRule.time - minute * 60);
        gameTimeText.text = minute.ToString("00") + ":" + second.ToString("00");
    }

    public string GetTimeString(float mtime)
    {
        int minute = (int)(mtime / 60);
        int second = (int)(mtime - minute * 60);
        return minute.ToString("00") + ":" + second.ToString("00");
    }

    public void ShowMoneyEffect(Vector3 wposition)
    {

        // These ratios convert screen pixels to canvas units, so the coin images start where the
        // world point appears on screen.
        float widthScale = GetComponent<RectTransform>().rect.width / Screen.width;
        float heightScale = GetComponent<RectTransform>().rect.height / Screen.height;
        Vector3 pos = Camera.main.WorldToScreenPoint(wposition);
        for (int i = 0; i < moneyEffectIamges.Length; i++)
        {
            // Each image starts invisible, then fades in and moves to the target, staggered 0.2 s
            // apart.
            moneyEffectIamges[i].color = new Color(1, 1, 1, 0);
            moneyEffectIamges[i].DOFade(1, 0.5f).SetEase(Ease.OutExpo).SetDelay(i * 0.2f);
            moneyEffectIamges[i].rectTransform.anchoredPosition = new Vector2(pos.x * widthScale, pos.y * heightScale);
            moneyEffectIamges[i].transform.DOMove(effextMovetarget.position, 0.5f).SetEase(Ease.OutExpo).SetDelay(i * 0.2f);
        }

    }
}
