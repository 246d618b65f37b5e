// Stand-in for the Unity engine's built-in components (physics, camera, renderers, animation)
// and for UnityEngine.UI (Image, Text, Toggle). Nothing is drawn: what a player would see of an
// animation is printed as one line.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
    }

    // There is no geometry here, so a ray hits nothing.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class CharacterController : Collider
    {
        // Moves at speed units per second for this frame; there is no ground to fall to.
        public bool SimpleMove(Vector3 speed)
        {
            transform.position += speed * Time.deltaTime;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float f = Screen.height / 2f / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material instance;
        public Material material => instance ??= new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LensFlare : Behaviour
    {
        public Color color = Color.white;
    }

    public class RectTransform : Component
    {
        public Rect rect = new Rect(Screen.width, Screen.height);
        public Vector2 anchoredPosition;
    }

    public enum WrapMode { Default, Once, Loop }

    public enum PlayMode { StopSameLayer, StopAll }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    // A clip plays for its length (forever with WrapMode.Loop); isPlaying tells whether it still is.
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public List<AnimationClip> clips = new List<AnimationClip>();
        AnimationClip playing;
        string current;
        float startTime;

        public bool isPlaying => current != null && playing != null && (wrapMode == WrapMode.Loop || Time.time - startTime < playing.length);

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips.Add(clip);
        }

        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);

        public bool Play(string animation, PlayMode mode)
        {
            current = animation;
            playing = clips.FirstOrDefault(c => c.name == animation);
            startTime = Time.time;
            Debug.Log($"[animation] {name} plays {animation}");
            return playing != null;
        }

        // Goes on with the same clip while it plays (or while it is one this object lacks).
        public void CrossFade(string animation)
        {
            if (animation != current || playing != null && !isPlaying) Play(animation);
        }

        public void Stop() => current = null;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            Debug.Log($"[animator] {name} plays {stateName} from {normalizedTime:0.00}");
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
            Debug.Log($"[animator] {name} fades to {stateName}");
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
}
