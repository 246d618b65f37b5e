/*
 * When any collider enters the trigger, re-enables the image sp and uses DOTween to move it to
 * endsp's position over time seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class boxTrigger : MonoBehaviour {
	 public Image endsp;//结束位置
	 public  Image sp;
    public float time = 2;
	 // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// There is no tag check, so every entering collider starts a new tween from sp's current
    /// position.
    /// </summary>
    public void OnTriggerEnter( Collider collider)
    {
        print("触发");
      
		Vector3 screenPos = Camera.main.WorldToScreenPoint(sp.transform.position);
		hideimage ();
        
        showimage(new Vector2(screenPos.x,screenPos.y));
		moveImage ();
    }
    
    public  void hideimage()
    {
        
        sp.GetComponent<Image>().enabled = false;
    }
    
    public  void showimage(Vector2 vec)
    {
      
        sp.GetComponent<Image>().enabled = true;
    }
	public void moveImage()
	{
		sp.transform.DOMove (endsp.transform.position, time);
	}
}
