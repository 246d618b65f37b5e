using UnityEngine;

/// <summary>
/// A button with a normal and a selected look, each an object that is shown in turn.
/// </summary>
public class TwoStateButton : MonoBehaviour
{
    public GameObject normal;
    public GameObject select;

    public void ChangeToSelect()
    {
        normal.SetActive(false);
        select.SetActive(true);
    }

    public void ChangeToNormal()
    {
        select.SetActive(false);
        normal.SetActive(true);
    }
}
