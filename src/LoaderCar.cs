/*
 * Spawns the player's current car from Resources/Bus in Awake and hides the placeholder meshes. In
 * Start it moves the car onto this marker. The car is controllable only when CarParkGameRule needs
 * no opening animation.
 */
using UnityEngine;

public class LoaderCar : MonoBehaviour {
    GameObject car;
    public GameObject dire;

    void Awake()
    {
        car = Instantiate(Resources.Load("Bus/"+Main.Sington().GetUserData().nowcar))as GameObject;
        GetComponent<MeshRenderer>().enabled = false;
        dire.GetComponent<MeshRenderer>().enabled = false;
    }
    // Use this for initialization
    void Start () {
        if (CarParkGameRule.single.isNeedStartAnimation)//需要开场动画
        {
            car.GetComponent<RCCCarControllerV2>().canControl = false;
        }
        else
        {
            car.GetComponent<RCCCarControllerV2>().canControl = true;
        }
        car.transform.position = transform.position;
        car.transform.rotation = transform.rotation;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
