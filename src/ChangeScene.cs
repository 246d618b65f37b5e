/*
 * Loads the named scene directly, with no loading screen in between.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    public static void StartChange(string scene, int n)
    {
        Application.LoadLevel(scene);
    }
}
