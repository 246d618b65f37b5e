/*
 * Controls a crowd figure that dances until WalkToTarget sends it along a path. In Update it turns
 * toward the current point and walks forward at 1 unit per second, advancing when within 0.3 units
 * horizontally. For the last point it plays an uphill walk while rising, and after reaching the
 * end it deactivates itself.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{
    public string[] danceArray;
    public Transform[] walkPoints;
    public int nowPoint;
    public bool walkToTarget;
    // Use this for initialization
    void Start()
    {
        PlayDance();
    }

    void PlayDance()
    {
        // A random start point in the loop keeps figures out of step with each other.
        GetComponent<Animator>().Play("dance", -1, Random.Range(0, 0.9f));
    }

    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);

        // A figure on the positive local x side of the last point skips ahead to the
        // second-to-last point; any other figure is placed at the first point and dropped onto
        // whatever a downward ray hits. The path needs at least two points.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit))
            {
                transform.position = hit.point;
            }
        }
    }


    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (walkToTarget)
        {
            // Setting forward here only yields the yaw toward the point; the old rotation is
            // restored and turned at most 300 degrees per second toward that yaw alone, ignoring
            // pitch.
            Quaternion quaternion = transform.rotation;
            transform.forward = walkPoints[nowPoint].position - transform.position;
            Vector3 target = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = quaternion;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(target), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1 * Time.deltaTime);

            if (nowPoint == walkPoints.Length - 1)
            {
                // Rises 0.5 units per second while heading to the last point.
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }

            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;

                if (nowPoint == walkPoints.Length - 1)
                {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }
                // Passing the last point stops the walk and hides the figure.
                if (nowPoint == walkPoints.Length)
                {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
