// Stand-in for the Unity engine (not Unity's code): the engine's components, kept plain. Nothing
// is drawn; a clip that plays prints "sound: <clip name>"; there is no gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        internal Vector3 force;

        // Changes the velocity by force / mass at the next physics step.
        public void AddForce(Vector3 force)
        {
            this.force += force;
        }

        public void MovePosition(Vector3 position)
        {
            // This stub sets the position at once, whereas Unity moves the body at the next
            // physics step.
            transform.position = position;
        }
    }

    // An axis-aligned box of this size round the object's position.
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2
                && Math.Abs(a.z - b.z) < (size.z + other.size.z) / 2;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// This stub always returns a new shader with the given name, unlike Unity, which returns
        /// null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name)
        {
            return colors.TryGetValue(name, out var value) ? value : Color.white;
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    public class Renderer : Component
    {
        // Clones share their prefab's shared material.
        public Material sharedMaterial;
        bool ownMaterial;

        // The first use gives this renderer a copy of its own.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class Light : Component
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class Camera : Component
    {
        public Color backgroundColor;
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1;
    }

    public class AudioClip : Object
    {
        // The stand-in's own: a named, silent clip.
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        float level = 1;

        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

        public void Play()
        {
            Sound(clip);
        }

        /// <summary>
        /// This stub ignores volumeScale, unlike Unity, which scales the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Sound(clip);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Sound(clip);
        }

        static void Sound(AudioClip clip)
        {
            if (clip != null)
                Console.WriteLine("sound: " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }
}
