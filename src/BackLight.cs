/*
 * Fades a car's rear light sprite in or out each frame from cross-platform input. The sprite
 * starts fully transparent. It fades in while Jump is held, or while the vertical axis is nonzero
 * and the horizontal axis points to this light's side. Otherwise it fades out, and it also fades
 * out while the car cannot be controlled.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BackLight : MonoBehaviour {

    // 车子的脚本
    public RCCCarControllerV2 targetCar;
    // 此物体的渲染组件
    private SpriteRenderer sprender;
    // 是否是右边的灯
    public bool isRight;
    public Color currentColor;
	// Use this for initialization
	void Start () {
        if (targetCar == null)
        {
            // Falls back to the controller on the root of this object's hierarchy.
            targetCar = transform.root.GetComponent<RCCCarControllerV2>();
        }
        sprender = GetComponent<SpriteRenderer>();
        currentColor = sprender.color;
        currentColor.a = 0;
        sprender.color = currentColor;
    }
	
	// Update is called once per frame
	void Update () {
        // A missing car counts as controllable, so input still drives the light.
        if (targetCar == null || targetCar.canControl)
        {
            if (CrossPlatformInputManager.GetButton("Jump"))//长按后退
            {

                ToggleLight(true);
                return;
            }
            // Turning lights only one side: the right light needs positive horizontal input and
            // the left light needs negative.
            if (CrossPlatformInputManager.GetAxis("Vertical") != 0)
            {
                if (isRight)
                {
                    if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
                    {
                        ToggleLight(true);
                        return;
                    }
                }
                else
                {
                    if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
                    {
                        ToggleLight(true);
                        return;
                    }
                }
            }
        }
        ToggleLight(false);

    }

    private void ToggleLight(bool lightFlag)
    {
        currentColor = sprender.color;
        if (lightFlag)//恢复不透明
        {
            // Lerp by 5 × deltaTime covers a fraction of the remaining gap each frame. At 60 fps,
            // alpha goes from 0 to about 0.08 in one frame and nears 1 gradually.
            currentColor.a = Mathf.Lerp(currentColor.a, 1, 5 * Time.deltaTime);
           
        }
        else//变得透明
        {
            currentColor.a = Mathf.Lerp(currentColor.a, 0, 5 * Time.deltaTime);
           
        }
        sprender.color = currentColor;
    }
}
