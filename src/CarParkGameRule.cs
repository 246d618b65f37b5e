/*
 * Runs one driving level. Start reads the current level number from Main's user data, loads that
 * level's prefab and time limit, and starts a coroutine that updates the best-time display as the
 * countdown passes each star threshold. Update counts the time down once the intro ends, and
 * reaching zero raises a time-out and the fail panel. A "MissionComplete" notification ends the
 * level as a win, and after a delay ShowWinUI awards stars and money and unlocks the next level.
 * The intro path showBlackPanel, changeScene, gameInit hands the camera and controls to the
 * player's car.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class CarParkGameRule : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public SmoothFollow followCamera;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    public string[] cameraList;
    public CarParkUICtrl uiCtrl;
    public int nowCameraIndex;

    /// <summary>
    /// Gate for the countdown in Update; Start sets it true.
    /// </summary>
    public bool startDecreaseTime = false;

    /// <summary>
    /// Remaining seconds in a normal level, replaced in Start by the level's time limit; in an
    /// editor level it starts at 1 and counts up.
    /// </summary>
    public float time = 100;
    public bool loadExcelData;
    public float hp = 3;
    public bool isFail;
    public int level = 1;
    public int missionCount;
    public GameObject finalPoint;
    /// <summary>
    /// Assigned in Awake so other components can reach the running rule; a later instance
    /// overwrites it.
    /// </summary>
    public static CarParkGameRule single;
    public bool EditorLevel;

    public int targetMoney = 10;
    /// <summary>
    /// Added to the win payout at one coin each and shown as the middle bonus line.
    /// </summary>
    public int nowMoney;
    private int nowGoods;

    /// <summary>
    /// Star thresholds in remaining seconds, read in DetactTime; a star counts while the time left
    /// is above its threshold.
    /// </summary>
    private float s1Time;
    private float s2Time;
    private float s3Time;
    private bool isWin;


    //农田特殊处理
    public TwoStateButton ploughButton;
    public Toggle plougToggle;
    public PartyBus partyBus;
    public GameObject[] MapObj;
    public GameObject PloughObj;

    public MissionArrow arrow;
    public bool arrowLookOther;
    public InGameMission ingameMission;

    public Image blackPanel;
    public GameObject leveobj;

    public bool isEndAnimation;

    public List<string> oldfruitsList = new List<string>();
    public List<string> wa = new List<string>();

    /// <summary>
    /// Coins per whole second left at a win: 37.8 s at rate 10 gives (int)37.8 * 10 = 370.
    /// </summary>
    public float timeBonusRate = 10;

    public bool isDead;

    /// <summary>
    /// True from Start until gameInit clears it; while true the countdown in Update is held.
    /// </summary>
    public bool startGame;

    public bool isNeedStartAnimation = true;
    public AnimalBehavior animal;

    public GameObject skipButton;

    public GameObject policeLight;

    public GameObject light;

    void Awake()
    {
        single = this;
        // Same ad call pair as in ShowFail and ShowWinUI, here as the scene loads.
        ZallalinSDK.Instance().change_priority(1);
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);

        // Screens wider than 2000 pixels are forced to 1280x768 fullscreen.
        if (Screen.width > 2000)
        {
            Screen.SetResolution(1280, 768, true);
        }
    }

    void OnDestroy()
    {
        // Stops this loop sound so it does not keep playing after the scene object goes away.
        MasterAudio.StopAllOfSound("Slime_Flow_Loop");
    }
    // Use this for initialization
    void Start()
    {
        // MissionComplete below receives this notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");


        level = Main.Sington().GetUserData().nowlevel;
        // Loads the level's mission targets; FreashLookTarget later asks it for the nearest one.
        ingameMission.InitData(Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel));
        Invoke("PlayMusic", 0.1f);
        // Editor levels load no prefab and start the time at 1, since Update counts it up instead
        // of down.
        if (!EditorLevel)
        {
            // The resource path is "Level/Level" plus the level number, e.g. "Level/Level3";
            // gameInit hides this object again.
            leveobj = (GameObject)GameObject.Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel));
            time = Main.Sington().GetNowLevelData(level).Time;
        }
        else
        {
            time = 1;
        }
        userCar = FindObjectOfType<RCCCarControllerV2>();
        startGame = true;
        // The driving controls stay hidden until gameInit shows their parent.
        uiCtrl.ctrls[0].transform.parent.gameObject.SetActive(false);

        policeLight.SetActive(false);

        // GameObject.Find only returns an active object, so the scene needs an active "JingDeng"
        // object for the next line to work.
        light = GameObject.Find("JingDeng");
        light.SetActive(false);

        GameDataEditor.GDECarData cardata;
        Main.Sington().GetGameData().TryGetCustom(Main.Sington().GetUserData().nowcar, out cardata);

        StartCoroutine(DetactTime());

        startDecreaseTime = true;

        if (userCar != null)
        {
            partyBus = userCar.gameObject.GetComponent<PartyBus>();
        }

        // Refreshes the arrow target once per second, first after 0.1 s.
        InvokeRepeating("FreashLookTarget", 0.1f, 1f);

        GoogleAnalyticsV4.instance.LogEvent("enterGameScene", Application.loadedLevelName, "levelLabel:", Main.Sington().GetUserData().nowlevel);
    }

    /// <summary>
    /// Shows the "maskbg" cover, then runs gameInit half a second later so the switch happens
    /// behind it.
    /// </summary>
    public void changeScene()
    {
        UITween.ShowTween("maskbg");
        Invoke("gameInit", 0.5f);

    }
    /// <summary>
    /// Ends the intro: shows the controls and police light, seats the animal at the car's
    /// CarAnimalPosition anchor, hides the level object, and clears startGame so the countdown
    /// begins. The camera lines need a car that has a LanvozaCameraConfig; the mask is lifted last.
    /// </summary>
    public void gameInit()
    {
        policeLight.SetActive(true);

        skipButton.SetActive(false);
        uiCtrl.ctrls[0].transform.parent.gameObject.SetActive(true);
        animal = FindObjectOfType<AnimalBehavior>();
        animal.GetComponent<AnimalBehavior>().aniobj.Stop();
        print(userCar + " usercar");
        if (userCar != null)
        {
            animal.transform.SetParent(userCar.transform);
            animal.transform.localPosition = userCar.GetComponent<CarAnimalPosition>().animalPos.transform.localPosition;
            animal.transform.localRotation = userCar.GetComponent<CarAnimalPosition>().animalPos.transform.localRotation;
        }
        leveobj.SetActive(false);

        startGame = false;

        followCamera.target = userCar.gameObject.transform;
        followCamera.cameraList = userCar.GetComponent<LanvozaCameraConfig>().cameraList;

        UITween.HideTween("maskbg");

        userCar.canControl = true;
    }

    public void showBlackPanel()
    {
        // With changeScene's own delay, gameInit runs about 1 s after this call.
        Invoke("changeScene", 0.5f);
    }
    public void startAnimationCamera()
    {

    }

    /// <summary>
    /// Points the mission arrow at the nearest target of the current set; if the other set has no
    /// target left, it switches back to the main one.
    /// </summary>
    void FreashLookTarget()
    {
        if (userCar != null)
            arrow.lookTarget = ingameMission.GetNearestTarget(userCar.transform, arrowLookOther);
        if (arrowLookOther && arrow.lookTarget == null)
        {
            ChangeToLookMain();
        }

    }

    public void ChangeToLookOther()
    {
        // Red marks that GetNearestTarget is asked for the other targets; green in
        // ChangeToLookMain marks the main ones.
        arrow.ChangeColor(Color.red);
        arrowLookOther = true;
    }
    public void ChangeToLookMain()
    {
        arrow.ChangeColor(Color.green);
        arrowLookOther = false;
    }

    /// <summary>
    /// Polls time each frame and steps through the thresholds in the order g3st, g2st, g1st, which
    /// assumes g3st &gt; g2st &gt; g1st. With 60, 40 and 20 it shows 01:00 until time falls to 60,
    /// plays "BestStar1" and shows 00:40, and so on down to 20.
    /// </summary>
    IEnumerator DetactTime()
    {
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
        while (time > s3Time)
        {

            yield return null;
        }
        UITween.ShowTween("BestStar1");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
        while (time > s2Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar2");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.ShowTween("BestStar3");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }

    void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the follow camera back on each frame once the end animation flag is set, if it was
        // disabled.
        if (isEndAnimation && !followCamera.gameObject.activeSelf)
        {
            followCamera.gameObject.SetActive(true);
        }

        if (!EditorLevel)
        {
            // The countdown holds during the intro, after a win, at zero, and until Start enables
            // it.
            if (!startGame && time > 0 && !isWin && startDecreaseTime)
            {
                time -= Time.deltaTime;
            }

        }
        else
        {
            time += Time.deltaTime;
        }


        // isFail makes the time-out fire once; the fail panel follows 1 s later.
        if (time <= 0 && !isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
    }
    /// <summary>
    /// Sets TimeManager.scale to 0 and stops the police sound before opening the fail panel;
    /// OpenFail ignores repeat calls.
    /// </summary>
    void ShowFail()
    {
        ZallalinSDK.Instance().change_priority(1);
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
        TimeManager.scale = 0;
        MasterAudio.StopAllOfSound("police");
        uiCtrl.OpenFail();
    }
    /// <summary>
    /// Setting isWin stops the countdown; the win panel follows after 3 s.
    /// </summary>
    void ShowWin()
    {
        TimeManager.scale = 0.5f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        isWin = true;
        DOVirtual.DelayedCall(3, ShowWinUI);
    }

    void BackToNormal()
    {
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        userCar.canControl = true;
    }

    void DetectMoney(NotificationCenter.Notification note)
    {
    }

    void GoodsOver(NotificationCenter.Notification note)
    {
    }

    void ShowOutSideOver()
    {
    }

    /// <summary>
    /// Win path: isWin freezes the time left for scoring, the car loses control and its velocity is
    /// zeroed, the camera switches to "Cam2", and ShowWinUI runs 4 s later.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        showCompleteTip();
        isWin = true;
        TimeManager.scale = 0.3f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.StopAllOfSound("police");
        MasterAudio.PlaySound("LevelComplete");
        userCar.canControl = false;
        userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
        followCamera.ChangeCameraByName("Cam2");
        DOVirtual.DelayedCall(4, ShowWinUI);
    }

    public void showCompleteTip()
    {
        UITween.ShowTween("CompleteTipPanel");
    }
    public void hideCompleteTip()
    {
        UITween.HideTween("CompleteTipPanel");
    }
    /// <summary>
    /// Scores the level from the frozen time, pays the player and opens the win panel; the star
    /// tweens are reset hidden first so only the stars earned play.
    /// </summary>
    void ShowWinUI()
    {
        hideCompleteTip();
        ZallalinSDK.Instance().change_priority(1);
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);

        TimeManager.scale = 0;
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);

        int nowStar = 0;
        float nstime = 1;
        // Each threshold that the time left beats gives a star and adds 0.3 s to nstime: 45 s
        // against 20, 40 and 60 gives two stars and nstime 1.6.
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st)
        {
            nstime += 0.3f;
            star1.SetActive(true);
            UITween.ShowTween("Star1");
            nowStar += 1;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st)
        {
            star2.SetActive(true);
            UITween.ShowTween("Star2");
            nstime += 0.3f;
            nowStar += 1;
        }
        if (time > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st)
        {
            star3.SetActive(true);
            UITween.ShowTween("Star3");
            nstime += 0.3f;
            nowStar += 1;
        }
        int rewardMoney = 0;
        int starReward = 0;
        // Star money only pays for stars beyond the level's stored best: stored 1, now 3, money 50
        // gives starReward 2, rewardMoney 100, and stores 3. A replay with no new stars pays 0
        // here.
        if (nowStar > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            starReward = nowStar - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            rewardMoney = (nowStar - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = nowStar;
        }
        // Truncates the seconds before applying the rate.
        float timeBonus = (int)time * timeBonusRate;

        // A null result means this was the last level, so nothing is unlocked.
        var nextLevelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
        if (nextLevelData != null)
        {
            nextLevelData.isunlcok = true;
        }
        // The total credited on the next line is star money plus nowMoney plus the time bonus, the
        // same three amounts the panel sums.
        uiCtrl.SetWinInfo(rewardMoney, nowMoney, (int)timeBonus, "x" + starReward + "    x" + Main.Sington().GetNowLevelData(level).money, "x" + nowMoney + "    x1", "x" + (int)time + "    x" + timeBonusRate);
        Main.Sington().GetUserData().money += rewardMoney + nowMoney + (int)timeBonus;

        // "winOver" appears once the star tweens have had nstime seconds; half a second later the
        // rating handler gets showWinButtons as its callback.
        DOVirtual.DelayedCall(nstime, () =>
        {

            UITween.ShowTween("winOver");
        });
        DOVirtual.DelayedCall(nstime + 0.5f, () =>
        {


            VascoGames.Rateme.RatemeLevelHandler.GetInstance().CompleteLevel(Main.Sington().GetUserData().nowlevel.ToString(), showWinButtons);

        });
        TimeManager.scale = 0;
    }

    void showWinButtons()
    {
        UITween.ShowTween("winOver1");
    }

    /// <summary>
    /// Ignored while the car has no control. The index wraps after the last camera (with 3 cameras:
    /// 1, 2, 0) and is saved under "NowCamera".
    /// </summary>
    public void CameraNextChange()
    {
        if (!userCar.canControl)
            return;

        nowCameraIndex++;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
    }

    /// <summary>
    /// Ignored while the car has no control, so the intro and end screens cannot be paused;
    /// HidePause sets the scale back to 1.
    /// </summary>
    public void ShowPause()
    {
        if (!userCar.canControl)
            return;
        MasterAudio.PauseSoundGroup("police");
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
    }

    public void HidePause()
    {
        MasterAudio.UnpauseSoundGroup("police");
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
    }

    /// <summary>
    /// Each scene exit sets TimeManager.scale back to 1, undoing the 0 set by the pause, fail or
    /// win screens.
    /// </summary>
    public void OnMenu()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }
    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
    }
    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }
    /// <summary>
    /// After the last level it returns to "Cover"; otherwise it advances nowlevel and opens
    /// "Garage".
    /// </summary>
    public void OnNextLevel()
    {
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
            return;
        }
        Main.Sington().GetUserData().nowlevel++;
        Loading.LoadScene("Garage", "Loading");
    }

    /// <summary>
    /// Toggle on selects the plough button and puts the car's PartyBus in low speed; off restores
    /// normal look and high speed.
    /// </summary>
    public void OnPolugh()
    {
        MasterAudio.PlaySound("PloughMachine");
        if (plougToggle.isOn)
        {
            ploughButton.ChangeToSelect();
            userCar.GetComponent<PartyBus>().ChangeToLowSpeed();
        }
        else
        {
            ploughButton.ChangeToNormal();
            userCar.GetComponent<PartyBus>().ChangeToHighSpeed();
        }
    }

    /// <summary>
    /// Maps a 0 to 100 percentage to a 0 to 1 fill: 42.7 gives fill 0.427 and text "42%".
    /// </summary>
    public void FreshPloughPessent(PlantationLevelMission plantationLevelMission)
    {
        float persent = plantationLevelMission.missionOffsetFinishPercent / 100.0f;
        uiCtrl.ploughPessentImage.fillAmount = persent;
        uiCtrl.ploughText.text = ((int)plantationLevelMission.missionOffsetFinishPercent).ToString() + "%";
    }

    /// <summary>
    /// Swaps the map objects for the plough progress display; ChangeToMap undoes it.
    /// </summary>
    public void ChangeToPloughPesent()
    {
        for (int i = 0; i < MapObj.Length; i++)
        {
            MapObj[i].SetActive(false);
        }
        PloughObj.SetActive(true);
    }

    public void ChangeToMap()
    {
        for (int i = 0; i < MapObj.Length; i++)
        {
            MapObj[i].SetActive(true);
        }
        PloughObj.SetActive(false);
    }
}
