// Stand-in for Unity 4's renderer, GUI, camera, animation and sound components: they hold what the screen
// would show (printed by the start's show), and each action prints one line of what it does.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture2D : Object { }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { Console.WriteLine("sound: " + (clip == null ? name : clip.name)); }

        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        /// <summary>Starts the object's animation; a playing one goes on.</summary>
        public void Play()
        {
            if (!isPlaying) Console.WriteLine("animation: " + name);
            isPlaying = true;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject go = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }
}
