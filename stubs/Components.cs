// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI) and its Android bridge
// (AndroidJavaClass, AndroidJavaObject). The components keep what is set on them; a Rigidbody's
// velocity moves it each frame (Engine); an AudioSource keeps a record of its one-shots and prints
// those that can be heard; starting an activity with an intent prints the share sheet.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Mass 1 and no gravity: a force changes the velocity over the frame.
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * Time.deltaTime;
        }

        public void MoveRotation(Quaternion rot) => rotation = rot;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius;
    }

    public class CapsuleCollider : Collider
    {
        public float radius, height;
        public Vector3 center;
    }

    public class MeshCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        public float emissionRate, startSpeed;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float pitch = 1;
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            played.Add(clip);
            if (!mute) Console.WriteLine("sound " + clip.name);
        }

        internal override Component Clone()
        {
            var clone = (AudioSource)base.Clone();
            clone.played = new List<AudioClip>();
            return clone;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color;
    }

    // The game sets one colour property, _Color.
    public class Material
    {
        public Color color;

        public void SetColor(string propertyName, Color value) => color = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component Clone()
        {
            var clone = (Renderer)base.Clone();
            clone.material = new Material { color = material.color };
            return clone;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Sprite : Object { }

    // An intent records what is set on it; the activity's startActivity shows it.
    public class AndroidJavaObject
    {
        readonly List<string> values = new List<string>();

        public AndroidJavaObject(string className) { }

        public T Call<T>(string methodName, params object[] args)
        {
            values.Add(string.Join(": ", args));
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity" && args[0] is AndroidJavaObject intent)
                Console.WriteLine("share sheet: " + string.Join(", ", intent.values));
        }
    }

    // A static field reads as its own name, or as an object of that name.
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(fieldName));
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

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
