using UnityEngine;

public class CarParkTrigger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        

        // Unparenting at Start keeps the trigger zone fixed in world space from then on.
        transform.parent.SetParent(null);//对parent解除绑定
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // Only objects tagged Player count. Every entry posts MissionComplete again.
        if (other.gameObject.tag== "Player")
        {
            print("触发>>>>>>>>>>>>>>>>>>>>>>>>>");
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
    }
}
