/*
 * Picks the animal's clips each frame from the shared CarParkGameRule state. While that rule's
 * startGame flag is set, it plays random opening clips. Otherwise it plays random in-game clips,
 * each time with a chance of a laugh sound. Clips use wrap mode Once, so a new random clip is
 * picked once the last one stops playing. When the rule reports isDead during the opening, the
 * animal plays its hurt clip and sound. Half a second later it asks the rule to change scene, and
 * isdead stops this from repeating.
 */
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public class AnimalBehavior : MonoBehaviour
{
    public List<AnimalBehavior> list;
    public StateType state;

    public List<AnimationClip> startAnimations;
    public List<AnimationClip> ingameAnimations;
    public AnimationClip hurt;
    public Animation aniobj;

    public bool ishurt = false;
    public bool isdead = false;

    public int startAnimationWeight = 10;
    public int ingameAimationWeight = 10;
    public float lengthStart = 0.8f;
    public float lengthEnd = 0.9f;

    public int isLaugh = 2;  // 1.正常 2.大笑 3.不笑
    void Start()
    {
        aniobj.wrapMode = WrapMode.Once;
        // With no opening animation, the scene change is asked for as soon as the animal starts.
        if (!CarParkGameRule.single.isNeedStartAnimation)//不需要开场动画
        {
            changeScene();
        }

    }
    void Update()
    {
        if (CarParkGameRule.single.startGame)
        {
            startGame();
        }
        else
        {
            ingameState();
        }
    }
    // 开始游戏的动作
    public void startGame()
    {
        // The hurt branch comes first, so a death interrupts whatever opening clip is playing.
        if (CarParkGameRule.single.isDead && !isdead)
        {
            gethurt();
        }
        else if (aniobj != null &&
        !aniobj.isPlaying &&
        !isdead)
        {
            int index = Random.Range(0, startAnimations.Count); //随机动画

            float time = Random.Range(lengthStart, lengthEnd);  //随机一个播放时长
            print("startgame:" + index);


            aniobj.CrossFade(startAnimations[index].name);
        }

    }

    // 队伍来的动物动画
    public void gethurt()
    {
        // The sound name is the object name with its last 7 characters cut off. A name shorter
        // than that makes Substring throw.
        MasterAudio.PlaySound(gameObject.name.Substring(0, gameObject.name.Length - 7));
        aniobj.Stop();
        aniobj.Play(hurt.name, PlayMode.StopAll);
        // The delay lets the hurt clip play before CarParkGameRule changes the scene.
        Invoke("changeScene", 0.5f);


        isdead = true;
    }


    public void changeScene()
    {
        CarParkGameRule.single.changeScene();
    }

    // 游戏中的动作
    public void ingameState()
    {
        // The null check lets an animal with no Animation skip clip selection without errors.
        if (aniobj != null &&
            !aniobj.isPlaying)
        {

            laugh();
            int index = Random.Range(0, ingameAnimations.Count);


            print("ingame:" + index);

            aniobj.CrossFade(ingameAnimations[index].name);

        }

    }

    // 笑声
    public void laugh()
    {
        // This gives only 1 or 2, so an isLaugh of 3 never plays. A value of 1 or 2 plays on about
        // half the clip changes.
        int index = Random.Range(1, 3);
        print("sound:" + index);
        if (index == isLaugh)

            MasterAudio.PlaySound(gameObject.name.Substring(0, gameObject.name.Length - 7));


    }
}
