// Stand-in for the Unity engine's built-in components and assets (Rigidbody, Collider,
// MeshRenderer, AudioSource, AudioClip, AudioListener, Sprite, HideInInspector). There is no
// physics, renderer or sound device: SceneManager moves each Rigidbody by its velocity, and
// PlayOneShot writes the clip's name to the console.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class Sprite : Object
    {
    }

    public class HideInInspector : System.Attribute
    {
    }
}
