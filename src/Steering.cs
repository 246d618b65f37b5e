using UnityEngine;


/// <summary>
/// 驾驶的基础脚本
/// </summary>
public abstract class Steering : MonoBehaviour {
    public float weight = 1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The base returns no force. Subclasses return the correction from the current velocity to the
    /// velocity they want.
    /// </summary>
    public virtual Vector3 Force()
    {
        return new Vector3(0, 0, 0);
    }
}
