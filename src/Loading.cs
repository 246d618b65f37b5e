using UnityEngine;

/// <summary>
/// Sits in the loading scene and goes on from there to the scene that LoadScene asked for.
/// </summary>
public class Loading : MonoBehaviour
{
    static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        Application.LoadLevel(loadingScene);
    }

    void Start()
    {
        Application.LoadLevel(nextScene);
    }
}
