/*
 * Moves a CharacterController-driven character from input axes in FixedUpdate and plays a matching
 * Animation clip. Only one action applies per step, in priority order: strafe right or left,
 * forward, backward, fire, else idle. Mouse X rotation is applied separately. Firing creates a
 * TripleFire instance once, parented to the tripleFire anchor, and reuses it afterwards.
 */
using UnityEngine;

public class MoveCharactor : MonoBehaviour
{

    CharacterController cc;
    public Animation ani;
    public GameObject tripleFire;
    GameObject triplefire;

    public float xspeed = 1;
    public float rotateSpeed = 1;
    // Use this for initialization
    void Start()
    {
        cc = GetComponent<CharacterController>();
        ani = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {


    }

    void FixedUpdate()
    {
        if (Input.GetAxis("Horizontal") > 0.1)
        {
            // SimpleMove takes a speed in units per second and applies gravity itself, so no
            // deltaTime is multiplied in.
            cc.SimpleMove(xspeed * transform.TransformDirection(Vector3.right));
            ani.CrossFade("strafeRight");

        }
        else if (Input.GetAxis("Horizontal") < -0.1)
        {
            cc.SimpleMove(xspeed * transform.TransformDirection(Vector3.left));
            ani.CrossFade("strafeLeft");

        }
        else if (Input.GetAxis("Vertical") > 0.01)
        {

            ani.CrossFade("run");
            
            Vector3 dir = transform.TransformDirection(Vector3.forward);
            print(dir.ToString());
            ani.CrossFade("run");
            cc.SimpleMove(xspeed * dir);


        }
        else if (Input.GetAxis("Vertical") < -0.01)
        {

            Vector3 dir = transform.TransformDirection(Vector3.back);

            ani.CrossFade("moveBackward");

            // Backward speed is 80% of xspeed, so with xspeed 1 that is 0.8 units per second.
            cc.SimpleMove(xspeed * 0.8f*dir);

        }
        else if (Input.GetAxis("Fire1") > 0.001f)
        {
            // The instance is created only when none exists, so holding Fire1 does not spawn
            // repeats.
            if (triplefire == null)
            {
                triplefire = Instantiate(Resources.Load("TripleFire")) as GameObject;
                triplefire.transform.parent = tripleFire.transform;
                triplefire.transform.localPosition = Vector3.zero;
                triplefire.transform.localEulerAngles = Vector3.zero;
            }
            
            ani.CrossFade("multiShot");
            
        }
        else
        {
            ani.CrossFade("idle");
            
           
        }

        if (Input.GetAxis("Mouse X") != 0)
        {

            // Time.deltaTime read inside FixedUpdate gives the fixed timestep, so rotation scales
            // with physics steps.
            transform.Rotate(Vector3.up, Input.GetAxis("Mouse X") * rotateSpeed * Time.deltaTime);
            
        }

    }


}
