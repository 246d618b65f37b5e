// The engine's part: the game's scenes and Resources prefabs, built in C# as the engine would load
// them from its scene files, with the game's real scripts wired as the inspector would. Art is left
// out: renderers and images are blank.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Parent is set before the local position, so x, y and z are relative to the parent; active is
    /// applied last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the new component rather than the object, so callers reach the object through
    /// gameObject.
    /// </summary>
    static T Obj<T>(string name, GameObject parent, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    static GameObject Panel(string name, string tweenName, GameObject parent)
    {
        // Panels start switched off; UITween.ShowTween finds them by tweenName even while inactive
        // and switches them on.
        var go = Obj(name, parent, false);
        go.AddComponent<UITween>().tweenName = tweenName;
        return go;
    }

    static GameObject[] Children(GameObject parent, params string[] names) => names.Select(n => Obj(n, parent)).ToArray();

    /// <summary>
    /// The direction child becomes the object's first child, one unit ahead on local z, so Marker
    /// must run before any other child is added for GetChild(0) in Level to find it.
    /// </summary>
    static void Marker(GameObject go, string direName)
    {
        go.AddComponent<MeshRenderer>();
        Obj<MeshRenderer>(direName, go, true).transform.localPosition = Vector3.forward;
    }

    public static void Register()
    {
        Host.AddScene("Cover", Cover);
        Host.AddScene("Loading", () => Obj<Loading>("Loading", null));
        // These scenes load with nothing in them.
        foreach (var empty in new[] { "Help", "Shop", "Garage" }) Host.AddScene(empty, () => { });
        Host.AddScene("CarPark", CarPark);
        // Adds one prefab per level that Main read from GameData and stops at the first number for
        // which GetNowLevelData gives null; calling Main here reads that file during registration.
        for (int n = 1; Main.Sington().GetNowLevelData(n) != null; n++)
        {
            // Every closure would share the for variable, so each level's number is copied; with n
            // captured, every prefab would build the level one past the last.
            int level = n;
            Host.AddPrefab("Level/Level" + n, () => Level(level));
        }
        // Prefab paths are Bus/ plus each car name from GameData, and animalprefab/ plus each
        // Animal member's name.
        foreach (var car in Main.Sington().GetGameData().cars.Keys) Host.AddPrefab("Bus/" + car, () => Car(car));
        foreach (var animal in Enum.GetNames(typeof(Animal))) Host.AddPrefab("animalprefab/" + animal, () => AnimalPrefab(animal));
        Host.AddPrefab("TripleFire", () => new GameObject("TripleFire"));
    }

    static void Cover()
    {
        Panel("CoverPanel", "Cover", null);
        var setting = Panel("Setting", "Setting", null);
        var cover = Obj<Cover>("Cover", null);
        // The toggles sit inside the Setting panel, so they start inactive with it.
        cover.sound = Obj<Toggle>("Sound", setting);
        cover.music = Obj<Toggle>("Music", setting);
        var coins = Obj<Coins>("Coins", null);
        coins.text = coins.gameObject.AddComponent<Text>();
        var choose = Obj<CtrlChoose>("CtrlChoose", null);
        choose.yess = Children(choose.gameObject, "Tick1", "Tick2", "Tick3");
    }

    static void CarPark()
    {
        var rule = Obj<CarParkGameRule>("CarParkGameRule", null);
        var camera = Obj<Camera>("Camera", null);
        // The tag lets Camera.main, which looks for MainCamera, find this camera.
        camera.gameObject.tag = "MainCamera";
        rule.followCamera = camera.gameObject.AddComponent<SmoothFollow>();
        // These names match the Cam1 to Cam3 points that Car puts on every car, which
        // SmoothFollow.ChangeCameraByName looks up by name.
        rule.cameraList = new[] { "Cam1", "Cam2", "Cam3" };
        rule.ingameMission = Obj<InGameMission>("Mission", null);
        rule.arrow = Obj<MissionArrow>("Arrow", null);
        // The arrow needs a Renderer for MissionArrow.ChangeColor; it starts green.
        rule.arrow.gameObject.AddComponent<MeshRenderer>().material.color = Color.green;
        rule.policeLight = Obj("PoliceLight");
        Obj<GameRule>("GameRule", null);

        var ui = Obj<CarParkUICtrl>("UI", null);
        var u = ui.gameObject;
        u.AddComponent<RectTransform>();
        // The rule and the UI hold references to each other.
        ui.gameRule = rule;
        rule.uiCtrl = ui;
        ui.gameTimeText = Obj<Text>("TimeText", u);
        ui.goodText = Obj<Text>("GoodText", u);
        ui.infoText = Obj<Text>("InfoText", u);
        ui.bestTime = Obj<Text>("BestTime", u);
        ui.moneybar = Obj<Image>("MoneyBar", u);
        ui.nowGetMoneytxt = Obj<Text>("MoneyText", u);
        ui.moneyEffectIamges = new[] { "Coin1", "Coin2", "Coin3" }.Select(n => Obj<Image>(n, u)).ToArray();
        ui.effextMovetarget = Obj("CoinTarget", u, true, 500, 300, 0).transform;
        ui.blackmask = Obj("BlackMask", u);
        ui.ctrls = Children(Obj("Ctrls", u), "Ctrl1", "Ctrl2", "Ctrl3");
        ui.ploughPessentImage = Obj<Image>("PloughBar", u);
        ui.ploughText = Obj<Text>("PloughText", u);
        // Panels that no field refers to can be reached only through their tweenName.
        foreach (var n in new[] { "BestStar1", "BestStar2", "BestStar3" }) Panel(n, n, u);
        Panel("MaskBg", "maskbg", u);
        Panel("CompleteTip", "CompleteTipPanel", u);
        Panel("Panel", "panel", u);
        ui.pause = Panel("Pause", "Pause", u);
        ui.fail = Panel("Fail", "Fail", u);
        var win = ui.win = Panel("Win", "win", u);
        rule.star1 = Panel("Star1", "Star1", win);
        rule.star2 = Panel("Star2", "Star2", win);
        rule.star3 = Panel("Star3", "Star3", win);
        Panel("WinOver", "winOver", win);
        Panel("WinOver1", "winOver1", win);
        ui.starBonue = Obj<Text>("StarBonus", win);
        ui.timeBonus = Obj<Text>("TimeBonus", win);
        ui.totalBonus = Obj<Text>("TotalBonus", win);
        ui.starInfo = Obj<Text>("StarInfo", win);
        ui.timeInfo = Obj<Text>("TimeInfo", win);
        ui.otherBonus = Obj<Text>("OtherBonus", win);
        ui.otherInfo = Obj<Text>("OtherInfo", win);

        var mask = Obj<Image>("Mask", u);
        // An Image is fully filled by default, so the mask starts empty here.
        mask.fillAmount = 0;
        mask.gameObject.AddComponent<ChangeSceneAnimation>();
        rule.ploughButton = Obj<TwoStateButton>("PloughButton", u);
        // The button starts in its normal look, with normal shown and select hidden.
        rule.ploughButton.normal = Obj("Normal", rule.ploughButton.gameObject);
        rule.ploughButton.select = Obj("Select", rule.ploughButton.gameObject, false);
        rule.plougToggle = Obj<Toggle>("PloughToggle", u);
        // A Toggle is on by default, so it is switched off here.
        rule.plougToggle.isOn = false;
        rule.MapObj = Children(u, "Map1", "Map2");
        rule.PloughObj = Obj("Plough", u, false);
        rule.skipButton = Obj<SkipButton>("SkipButton", u).gameObject;
        Obj<LightButton>("LightButton", u).freash = Obj("LightImage", u).transform;
    }

    static GameObject Level(int n)
    {
        // The root is built without Obj, so it has no parent and sits at the origin.
        var root = new GameObject("Level" + n);
        // Level 2 starts without the intro.
        root.AddComponent<LevelCreate>().isNeedStartAnimaion = n != 2;
        var car = Obj("LoaderCar", root);
        Marker(car, "CarDire");
        car.AddComponent<LoaderCar>().dire = car.transform.GetChild(0).gameObject;
        var animal = Obj("LoaderAnimal", root, true, 3, 0.5f, 0);
        Marker(animal, "AnimalDire");
        var loader = animal.AddComponent<LoaderAnimal>();
        loader.dire = animal.transform.GetChild(0).gameObject;
        // Animals cycle by level: with Cow and Pig, level 1 gets Cow, level 2 Pig and level 3 Cow
        // again.
        loader.animal = (Animal)((n - 1) % Enum.GetValues(typeof(Animal)).Length);
        // The trigger is a child of ParkZone, which sits 30 units ahead on z; InGameMission finds
        // it through its CarParkTrigger component.
        Obj<Collider>("CarParkTrigger", Obj("ParkZone", root, true, 0, 0, 30)).gameObject.AddComponent<CarParkTrigger>();
        return root;
    }

    static GameObject Car(string name)
    {
        var car = new GameObject(name) { tag = "Player" };
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        car.AddComponent<CarAnimalPosition>().animalPos = Obj("AnimalPos", car, true, 0, 1.5f, -1);
        // Camera points behind the car, high above it and at its front, named as in the rule's
        // cameraList.
        car.AddComponent<LanvozaCameraConfig>().cameraList = new[]
        {
            Obj("Cam1", car, true, 0, 3, -8).transform,
            Obj("Cam2", car, true, 0, 12, -2).transform,
            Obj("Cam3", car, true, 0, 1.8f, 1).transform,
        };
        car.AddComponent<PartyBus>();
        foreach (var side in new[] { "BackLightL", "BackLightR" })
        {
            var light = Obj<SpriteRenderer>(side, car);
            light.color = Color.red;
            // Only BackLightR gets isRight true.
            light.gameObject.AddComponent<BackLight>().isRight = side.EndsWith("R");
        }
        var jingDeng = Obj<LensFlare>("JingDeng", car);
        jingDeng.gameObject.AddComponent<AlarmLamp>().light = jingDeng;
        return car;
    }

    static GameObject AnimalPrefab(string name)
    {
        var go = new GameObject(name);
        var animation = go.AddComponent<Animation>();
        // Clip order matters: the lines below pick clips by position, taking the first two as
        // start animations, the next two as in-game ones and the fifth as hurt.
        foreach (var clip in new[] { "intro1", "intro2", "idle", "eat", "hurt" }) animation.AddClip(new AnimationClip(), clip);
        var animal = go.AddComponent<AnimalBehavior>();
        animal.aniobj = animation;
        animal.startAnimations = animation.clips.Take(2).ToList();
        animal.ingameAnimations = animation.clips.Skip(2).Take(2).ToList();
        animal.hurt = animation.clips[4];
        return go;
    }
}
