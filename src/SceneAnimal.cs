using System.Collections.Generic;
using UnityEngine;

public class SceneAnimal : MonoBehaviour {

    public List<AnimalBehavior> list;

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
    }
    void Update()
    {
        ingameState();
    }

    // 游戏中的动作
    public void ingameState()
    {
        if (aniobj != null &&
            !aniobj.isPlaying)
        {

            laugh();
            int index = Random.Range(0, ingameAnimations.Count);


            print("ingame:" + index);

            // Play switches clips instantly, with no blend.
            aniobj.Play(ingameAnimations[index].name);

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
