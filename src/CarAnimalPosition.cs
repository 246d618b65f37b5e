using UnityEngine;

public class CarAnimalPosition : MonoBehaviour {
    /// <summary>
    /// Holds a reference set in the inspector. This script has no logic of its own.
    /// </summary>
    public GameObject animalPos;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
