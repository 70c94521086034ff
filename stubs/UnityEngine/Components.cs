// Stand-in for the Unity engine's built-in components and assets. Nothing is drawn or heard:
// sprites, textures and materials are blank placeholders with a name, particle systems keep their
// settings, audio sources record what they were asked to play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class Material : Object { }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            // A disabled Camera component still counts here, whereas Unity's Camera.main takes
            // only enabled cameras.
            get { return EngineHost.roots.SelectMany(r => r.GetComponentsInChildren<Camera>()).FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        // Screen and world points are the same here.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }

    public class AudioClip : Object
    {
        float[] sampleData = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, sampleData = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            // Reading past the clip's end stops short here and leaves the rest of data unchanged,
            // whereas Unity wraps round to the clip's start.
            Array.Copy(sampleData, offsetSamples * channels, data, 0, Math.Min(data.Length, sampleData.Length - offsetSamples * channels));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            // Writing past the clip's end drops the excess here, whereas Unity wraps round and
            // writes it from the clip's start.
            Array.Copy(data, 0, sampleData, offsetSamples * channels, Math.Min(data.Length, sampleData.Length - offsetSamples * channels));
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        /// <summary>Every clip asked for by PlayOneShot, in order: there is no audio device.</summary>
        public readonly List<AudioClip> playedClips = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { playedClips.Add(clip); }
    }

    public struct ParticleSystemMinMaxCurve
    {
        public float constant;
        public static implicit operator ParticleSystemMinMaxCurve(float constant) { return new ParticleSystemMinMaxCurve { constant = constant }; }
    }

    public struct ParticleSystemMinMaxGradient
    {
        public Gradient gradient;
        public static implicit operator ParticleSystemMinMaxGradient(Gradient gradient) { return new ParticleSystemMinMaxGradient { gradient = gradient }; }
    }

    public class ParticleSystem : Component
    {
        bool loop = true;
        float simulationSpeed = 1;
        ParticleSystemMinMaxCurve forceY;
        ParticleSystemMinMaxGradient colorGradient;
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only this system's flag changes here, while Unity's Play and Stop also reach child
        /// particle systems by default.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Empty, as no particles exist here; Unity's Clear removes the live particles.
        /// </summary>
        public void Clear() { }

        // The modules are structs whose setters write through to their system, as in Unity.
        public MainModule main { get { return new MainModule(this); } }
        public ForceOverLifetimeModule forceOverLifetime { get { return new ForceOverLifetimeModule(this); } }
        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get { return system.loop; } set { system.loop = value; } }
            public float simulationSpeed { get { return system.simulationSpeed; } set { system.simulationSpeed = value; } }
        }

        public struct ForceOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal ForceOverLifetimeModule(ParticleSystem system) { this.system = system; }
            public ParticleSystemMinMaxCurve y { get { return system.forceY; } set { system.forceY = value; } }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }
            public ParticleSystemMinMaxGradient color { get { return system.colorGradient; } set { system.colorGradient = value; } }
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collider : Behaviour { public bool isTrigger; }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; private set; }
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>With a zero direction: a hit for each active box that holds the point.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity)
        {
            // Direction and distance are ignored here, and hits come in hierarchy order, whereas
            // Unity casts along direction up to distance, tests every 2D collider shape and sorts
            // hits by distance.
            return EngineHost.roots.ToArray().SelectMany(r => r.GetComponentsInChildren<BoxCollider2D>())
                .Where(c => c.enabled && EngineHost.Holds(c.transform.position, c.size, origin))
                .Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class ScrollRect : Behaviour { }
}
