// Stand-in for the Unity engine (UnityEngine.dll and its UI and SceneManagement parts): components that only hold
// their state. No sound is played, nothing is drawn or animated and no physics runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool paused;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }
        public void Pause()
        {
            paused |= isPlaying;
            isPlaying = false;
        }
        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }
        public override string ToString() => "AudioSource " + (isPlaying ? "playing" : paused ? "paused" : "stopped");
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Records the parameters it is given and plays nothing.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) => parameters[name] = "trigger";
        public void SetBool(string name, bool value) => parameters[name] = value;
        public override string ToString() => "Animator" + string.Concat(parameters.Select(p => $" {p.Key}={p.Value}"));
    }

    /// <summary>There is no renderer: a texture holds no pixels and drawing does nothing.</summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
        public void SetPixel(int x, int y, Color color)
        {
        }
        public void Apply()
        {
        }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture2D image)
        {
        }
    }

    /// <summary>A named blank asset.</summary>
    public class Sprite : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public override string ToString() => $"{GetType().Name} isTrigger={isTrigger} enabled={enabled}";
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public override string ToString() => $"Rigidbody isKinematic={isKinematic} useGravity={useGravity}";
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public override string ToString() => $"Text \"{text}\"";
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public override string ToString() => $"InputField \"{text}\"";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public override string ToString() => "Image " + sprite?.name;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
            return new AsyncOperation();
        }
    }
}
