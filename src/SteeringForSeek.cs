/*
 * Implements a seek behavior. Force returns a velocity of maxSpeed toward the target minus the
 * vehicle's current velocity, steering the vehicle's velocity toward the target direction.
 */
using UnityEngine;
/// <summary>
/// 移动类
/// </summary>
public class SteeringForSeek : Steering
{
	public GameObject target;
	
	Vector3 desiredVelocity;
	
	Vehicle m_vehicle;
	
	float maxSpeed;
	
	bool isPlanar;
	
	// Use this for initialization
	void Start ()
	{
		m_vehicle = GetComponent<Vehicle>();
		
		maxSpeed = m_vehicle.maxSpeed;

		isPlanar = m_vehicle.isPlanar;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public override Vector3 Force ()
	{

		desiredVelocity = (target.transform.position - transform.position).normalized * maxSpeed;

		// The vertical part is dropped after normalizing, so speed falls below maxSpeed when the
		// target is above or below.
		if (isPlanar)
		{
			desiredVelocity.y = 0;
		}
		
		print(desiredVelocity.x+"  "+desiredVelocity.y+"  "+desiredVelocity.z);
		
		return desiredVelocity - m_vehicle.velocity;
	}
}
