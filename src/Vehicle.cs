using UnityEngine;

/// <summary>
/// Adds up the forces of its Steering components each frame and moves by the velocity they give,
/// at most maxSpeed, kept flat when isPlanar.
/// </summary>
public class Vehicle : MonoBehaviour
{
    public float maxSpeed = 10;
    public bool isPlanar = true;
    public Vector3 velocity;

    void Update()
    {
        Vector3 force = Vector3.zero;
        foreach (Steering s in GetComponents<Steering>())
        {
            force += s.Force() * s.weight;
        }
        velocity = Vector3.ClampMagnitude(velocity + force * Time.deltaTime, maxSpeed);
        if (isPlanar)
        {
            velocity.y = 0;
        }
        transform.position += velocity * Time.deltaTime;
    }
}
