/*
 * Replaces a marker with an animal prefab loaded from Resources by the enum's name. It hides the
 * marker and its direction mesh and places the animal half a unit lower with the marker's
 * rotation.
 */
using UnityEngine;

public class LoaderAnimal : MonoBehaviour {
    public Animal animal;
    public GameObject dire;
	// Use this for initialization
	void Start () {
        GameObject animalObject=  Instantiate(Resources.Load("animalprefab/"+animal.ToString()))as GameObject;
        GetComponent<MeshRenderer>().enabled = false;
        dire.GetComponent<MeshRenderer>().enabled = false;
        animalObject.transform.position = new Vector3(transform.position.x,transform.position.y-0.5f,transform.position.z);
        animalObject.transform.rotation = transform.rotation;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
