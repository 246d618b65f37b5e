using UnityEngine;

public class LevelCreate : MonoBehaviour {

    public bool isNeedStartAnimaion=true;
    /// <summary>
    /// Runs in Awake so the flag is set before AnimalBehavior and LoaderCar read it in Start.
    /// CarParkGameRule.single must already exist here.
    /// </summary>
    void Awake()
    {
        if (isNeedStartAnimaion)
        {
            CarParkGameRule.single.isNeedStartAnimation = true;
        }
        else
        {

            CarParkGameRule.single.isNeedStartAnimation = false;
        }
    }
    // Use this for initialization
    void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
