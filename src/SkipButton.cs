using UnityEngine;

public class SkipButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void skipClick()
    {
        // startGame is cleared first so animals move to their in-game state before the scene
        // change.
        CarParkGameRule.single.startGame = false;
        CarParkGameRule.single.changeScene();
    }
}
