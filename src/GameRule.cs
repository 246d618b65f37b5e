using UnityEngine;

public class GameRule : MonoBehaviour
{
    public static GameRule single;
    public bool isEndAnimation;    // 标识碰撞动画是否结束
    public bool isDead;             //是否死亡
    public bool startGame;

    // Use this for initialization
    void Awake()
    {
        // Set in Awake so other scripts can use it from their Start. The last instance to wake is
        // the one kept.
        single = this;
    }

    void Start()
    {
        startGame = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 改变场景
    public void changeScene()
    {
        UITween.ShowTween("panel");
    }

    public void showBlackPanel()
    {
        // The panel tween starts 0.5 s after this call.
        Invoke("changeScene", 0.5f);
    }
}
