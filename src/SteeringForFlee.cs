/*
 * Implements a flee behavior. While the target is within fearDistance on the horizontal plane,
 * Force returns a velocity of maxSpeed pointing away from the target, minus the vehicle's current
 * velocity. Beyond that distance the force is zero.
 */
using UnityEngine;
/// <summary>
/// 逃离类
/// </summary>
public class SteeringForFlee : Steering
{
    public GameObject target;

    public float fearDistance = 20;

    Vector3 desiredVelocity;

    Vehicle m_vehicle;

    float maxSpeed;

    // Use this for initialization
    void Start()
    {
        m_vehicle = GetComponent<Vehicle>();

        maxSpeed = m_vehicle.maxSpeed;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override Vector3 Force()
    {



        Vector3 selfPosition = new Vector3(transform.position.x, 0, transform.position.z);
        Vector3 tPosition = new Vector3(target.transform.position.x, 0, target.transform.position.z);
        // Heights are ignored here, so with fearDistance 20 a target 25 units away horizontally
        // gives no force however high it is.
        if (Vector3.Distance(selfPosition, tPosition) > fearDistance)
        {
            return new Vector3(0, 0, 0);
        }

        //这个类做的就是使得汽车，人远离目标。
        desiredVelocity = (transform.position - target.transform.position).normalized * maxSpeed;

        return desiredVelocity - m_vehicle.velocity;
    }
}
