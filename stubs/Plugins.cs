// Stand-ins for the plug-ins the game's scripts use: the RCC car controller (RCCCarControllerV2),
// Standard Assets' CrossPlatformInputManager, NotificationCenter, GameDataEditor's GDECarData, and
// the AnimationOrTween namespace. Only the members the game calls.
using UnityEngine;

// The car's controller: whether the player drives it, and its top speed. No car physics here.
public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float maxspeed = 100;
}

// Posting a notification calls each observer's method of that name, private ones too.
public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
    }

    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();
    readonly List<(Component observer, string name)> observers = new List<(Component, string)>();

    public void AddObserver(Component observer, string name) => observers.Add((observer, name));

    public void PostNotification(Component sender, string name)
    {
        observers.RemoveAll(o => !o.observer);
        foreach (var (observer, n) in observers.ToArray())
            if (n == name) Host.Call(observer, name, new Notification { sender = sender, name = name });
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name) => Input.GetButton(name);
        public static float GetAxis(string name) => Input.GetAxis(name);
    }
}

namespace GameDataEditor
{
    // One car's data.
    public class GDECarData
    {
    }
}

// Only a using names it; a namespace needs a type to exist outside its assembly.
namespace AnimationOrTween
{
    internal enum Direction { }
}
