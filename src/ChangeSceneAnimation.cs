/*
 * Once CarParkGameRule reports a death, it steps a UI Image's fill amount by speed each time more
 * than during seconds have built up. The fill grows when isgo is set and shrinks otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeSceneAnimation : MonoBehaviour {
    public bool animationEnd;
    public float count;
    public float during = 0.05f;//间隔时间
    public float speed = 0.1f;  //速度
    float amount;

    public bool isgo = true;
	// Use this for initialization
	void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {

        if (CarParkGameRule.single.isDead)
        {
            // count is the timer between steps. With during 0.05 and speed 0.1, a fill from 0 to 1
            // takes about ten steps, roughly half a second.
            if (count <= during)
            {
                count += Time.deltaTime;
            }
            else
            {
                if (isgo)
                {
                    go();
                }
                else
                {
                    back();
                }
            }
        }
    }
    
    public void go()
    {
        if (amount <= 1)
        {
            GetComponent<Image>().fillAmount += speed;
            count = 0;
        }
        else
        {
            
            count = 0;
        }
        
    }

    public void back()
    {
        if (amount >= 0)
        {
            GetComponent<Image>().fillAmount -= speed;
            count = 0;
        }
        else
        {
            count = 0;
        }
    }
    
}
