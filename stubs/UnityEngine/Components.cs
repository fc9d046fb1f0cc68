// Stand-in for the Unity engine's renderers, audio, particles, animators and cameras: nothing is drawn or
// heard; each keeps the plain state the scripts set (sprite, colour, enabled, clip, volume, triggers) for
// the host to print.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Beyond holding values for the host, Camera maps screen points as an unrotated orthographic
    /// view would, and Animator takes its states and events from what the host registers instead of
    /// from an animator controller.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
    }

    public class TrailRenderer : Renderer
    {
        public Gradient colorGradient = new Gradient();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying;
        /// <summary>
        /// The last clip played once over the source, and how many were.
        /// </summary>
        public AudioClip lastOneShot;
        public int oneShotCount;

        /// <summary>
        /// isPlaying stays true until Stop is called, since no clip ever ends here; in Unity it
        /// turns false once the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
            oneShotCount++;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5f;

        /// <summary>
        /// The first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// The input z is ignored and the result keeps the camera's z, unlike Unity, where the
        /// input z is the distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 fromCentre = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f);
            return transform.position + fromCentre * unitsPerPixel;
        }

        /// <summary>
        /// The result's z is 0 here, where Unity returns the point's distance from the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            Vector3 fromCentre = (position - transform.position) * pixelsPerUnit;
            return new Vector3(fromCentre.x + Screen.width / 2f, fromCentre.y + Screen.height / 2f);
        }
    }

    /// <summary>
    /// Records the triggers and bools set. Clips are not played, but a clip's events are: the host
    /// names, per state, when each event calls a method on this object, as Unity's animation events do.
    /// </summary>
    public class Animator : Behaviour
    {
        [Serializable]
        public class ClipEvent
        {
            public string state;
            public float time;
            public string function;
            public bool loop;
        }

        public float speed = 1f;
        public List<string> triggers = new List<string>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [SerializeField] private List<ClipEvent> clipEvents = new List<ClipEvent>();
        [SerializeField] private string state = "Entry";
        private float stateTime;

        public void AddClipEvent(string state, float time, string function, bool loop = false)
        {
            clipEvents.Add(new ClipEvent { state = state, time = time, function = function, loop = loop });
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            EnterState(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            EnterState(name + (value ? "" : "=false"));
        }

        private void EnterState(string name)
        {
            if (clipEvents.Any(e => e.state == name))
            {
                state = name;
                stateTime = 0f;
            }
        }

        internal void Advance(float deltaTime)
        {
            if (!enabled)
            {
                return;
            }
            float before = stateTime;
            stateTime += deltaTime * speed;
            string current = state;
            foreach (ClipEvent e in clipEvents.Where(e => e.state == current).ToList())
            {
                float length = e.loop ? e.time : float.MaxValue;
                bool passed = e.loop
                    ? MathF.Floor(stateTime / length) > MathF.Floor(before / length)
                    : before < e.time && stateTime >= e.time;
                if (passed)
                {
                    gameObject.SendMessage(e.function);
                }
            }
        }
    }

    public class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxGradient
        {
            public Color colorMin;
            public Color colorMax;
        }

        [Serializable]
        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }

        public struct MainModule
        {
            internal ParticleSystem system;

            public MinMaxGradient startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }
        }

        public struct ShapeModule
        {
            internal ParticleSystem system;

            public Vector3 scale => system.shapeScale;
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public MinMaxCurve rateOverTime
            {
                get { return system.rateOverTime; }
                set { system.rateOverTime = value; }
            }
        }

        public MinMaxGradient startColor;
        public Vector3 shapeScale = Vector3.one;
        public MinMaxCurve rateOverTime = 10f;
        public int playCount;

        public MainModule main => new MainModule { system = this };
        public ShapeModule shape => new ShapeModule { system = this };
        public EmissionModule emission => new EmissionModule { system = this };

        public void Play() => playCount++;
    }
}
