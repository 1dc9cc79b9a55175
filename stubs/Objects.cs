// Stands in for the 3D engine, which can't be had here: scene objects, components and transforms,
// with only the members that the scripts in src/ and the host (example/) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return (obj != null) && !obj.destroyed;
        }

        // Copies the object, its children and their components, and names the copy "(Clone)".
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied, and the rotation argument is ignored, so the copy
            // keeps the original's angles; Unity applies the given rotation.
            GameObject copy = ((GameObject) original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            Engine.Log("Instantiate " + copy.name);
            return copy;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.Live<Component>().FindAll(type.IsInstanceOfType).ToArray();
        }

        public static void Destroy(Object obj)
        {
            // A component passed here throws on the cast, whereas Unity would remove only that
            // component. As in Unity, the object goes at the end of the frame.
            Engine.doomed.Add((GameObject) obj);
            Engine.Log("Destroy " + obj.name);
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public readonly Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            this.transform.gameObject = this;
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy
        {
            get { return this.activeSelf && ((this.transform.parent == null) || this.transform.parent.gameObject.activeInHierarchy); }
        }

        public Animation animation { get { return (Animation) this.GetComponent(typeof(Animation)); } }
        public AudioSource audio { get { return (AudioSource) this.GetComponent(typeof(AudioSource)); } }
        public Rigidbody rigidbody { get { return (Rigidbody) this.GetComponent(typeof(Rigidbody)); } }
        public Renderer renderer { get { return (Renderer) this.GetComponent(typeof(Renderer)); } }
        public Collider collider { get { return (Collider) this.GetComponent(typeof(Collider)); } }
        public Camera camera { get { return (Camera) this.GetComponent(typeof(Camera)); } }

        public static GameObject Find(string name)
        {
            // Inactive objects are found too, unlike Unity's Find, which returns only active ones.
            foreach (GameObject obj in Engine.objects)
            {
                if (obj.name == name)
                {
                    return obj;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject obj in Engine.objects)
            {
                if ((obj.tag == tag) && obj.activeInHierarchy)
                {
                    return obj;
                }
            }
            return null;
        }

        // As the engine's serializer does, public string fields start "" and public arrays empty.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if ((field.FieldType == typeof(string)) && (field.GetValue(component) == null))
                {
                    field.SetValue(component, string.Empty);
                }
                if (field.FieldType.IsArray && (field.GetValue(component) == null))
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
            }
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in this.components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            this.activeSelf = value;
        }

        public void SendMessage(string methodName, params object[] args)
        {
            // There is no error when no script has the method, unlike Unity's default, which
            // requires a receiver.
            foreach (Component component in this.components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    ((MonoBehaviour) component).Call(methodName, args);
                }
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(this.name);
            copy.tag = this.tag;
            copy.activeSelf = this.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = this.transform.localPosition;
            copy.transform.localScale = this.transform.localScale;
            copy.transform.eulerAngles = this.transform.eulerAngles;
            foreach (Component component in this.components)
            {
                copy.components.Add(component.Clone(copy));
            }
            foreach (Transform child in this.transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        // Takes the object and its children out of the scene, as destroyed or as a prefab.
        internal void Unlist(bool destroy)
        {
            this.destroyed = destroy;
            Engine.objects.Remove(this);
            foreach (Component component in this.components)
            {
                component.destroyed = destroy;
            }
            foreach (Transform child in this.transform.children)
            {
                child.gameObject.Unlist(destroy);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name
        {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        public Transform transform { get { return this.gameObject.transform; } }
        public Animation animation { get { return this.gameObject.animation; } }
        public AudioSource audio { get { return this.gameObject.audio; } }
        public Rigidbody rigidbody { get { return this.gameObject.rigidbody; } }
        public Renderer renderer { get { return this.gameObject.renderer; } }
        public Collider collider { get { return this.gameObject.collider; } }
        public Camera camera { get { return this.gameObject.camera; } }

        public Component GetComponent(Type type)
        {
            return this.gameObject.GetComponent(type);
        }

        internal virtual Component Clone(GameObject owner)
        {
            Component copy = (Component) this.MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield at once; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Routine(this, routine));
        }

        internal void Call(string methodName, params object[] args)
        {
            // GetMethod finds only public methods, whereas Unity's messages also reach private
            // ones.
            MethodInfo method = this.GetType().GetMethod(methodName);
            if (method != null)
            {
                IEnumerator routine = method.Invoke(this, args) as IEnumerator;
                if (routine != null)
                {
                    this.StartCoroutine(routine);
                }
            }
        }

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour) base.Clone(owner);
            copy.started = false;
            return copy;
        }
    }

    // A parent's position and scale apply to its children; rotation is kept per object.
    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 angles;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                if (this.parentTransform != null)
                {
                    this.parentTransform.children.Remove(this);
                }
                this.parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            get { return (this.parent == null) ? this.localPosition : (this.parent.position + Vector3.Scale(this.parent.lossyScale, this.localPosition)); }
            set
            {
                if (this.parent == null)
                {
                    this.localPosition = value;
                    return;
                }
                Vector3 offset = value - this.parent.position;
                Vector3 scale = this.parent.lossyScale;
                this.localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public Vector3 lossyScale
        {
            get { return (this.parent == null) ? this.localScale : Vector3.Scale(this.parent.lossyScale, this.localScale); }
        }

        // Each angle is kept in [0, 360).
        public Vector3 eulerAngles
        {
            get { return this.angles; }
            set { this.angles = new Vector3(Transform.Wrap(value.x), Transform.Wrap(value.y), Transform.Wrap(value.z)); }
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return (angle < 0f) ? (angle + 360f) : angle;
        }

        public Transform FindChild(string name)
        {
            foreach (Transform child in this.children)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }
    }

    // An orthographic camera: orthographicSize world units from the screen's middle to its top.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = (Screen.height / 2f) / this.orthographicSize;
            Vector3 eye = this.transform.position;
            // Only a camera looking along +z is modeled, and its rotation is ignored, unlike
            // Unity, which uses the camera's rotation and projection.
            return new Vector3(((position.x - eye.x) * unit) + (Screen.width / 2f), ((position.y - eye.y) * unit) + (Screen.height / 2f), position.z - eye.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = (Screen.height / 2f) / this.orthographicSize;
            Vector3 eye = this.transform.position;
            return new Vector3(((position.x - (Screen.width / 2f)) / unit) + eye.x, ((position.y - (Screen.height / 2f)) / unit) + eye.y, position.z + eye.z);
        }
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public string name;
        public float weight;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = new AnimationState();
            state.name = newName;
            this.states.Add(state);
        }

        public bool Play(string animation)
        {
            if (this.Find(animation) == null)
            {
                return false;
            }
            foreach (AnimationState state in this.states)
            {
                state.weight = (state.name == animation) ? 1f : 0f;
            }
            Engine.Log(this.name + " plays " + animation);
            return true;
        }

        public void Blend(string animation, float targetWeight)
        {
            AnimationState state = this.Find(animation);
            if (state != null)
            {
                state.weight = targetWeight;
            }
        }

        /// <summary>
        /// A state stays playing until another Play or a Blend to 0, since clips have no length
        /// here. In Unity, a clip that is not looping stops at its end.
        /// </summary>
        public bool IsPlaying(string name)
        {
            AnimationState state = this.Find(name);
            return (state != null) && (state.weight > 0f);
        }

        public IEnumerator GetEnumerator()
        {
            return this.states.GetEnumerator();
        }

        private AnimationState Find(string name)
        {
            return this.states.Find(state => state.name == name);
        }

        internal override Component Clone(GameObject owner)
        {
            Animation copy = (Animation) base.Clone(owner);
            copy.states = new List<AnimationState>();
            foreach (AnimationState state in this.states)
            {
                copy.AddClip(null, state.name);
            }
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            this.time = 0f;
            this.isPlaying = true;
            Engine.Log(this.name + " plays sound " + this.clip.name);
        }

        public void Stop()
        {
            this.isPlaying = false;
            Engine.Log(this.name + " stops sound");
        }

        internal void Advance(float seconds)
        {
            if (this.isPlaying)
            {
                this.time += seconds;
                this.isPlaying = this.time < this.clip.length;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            this.velocity += force * (0.02f / this.mass);
        }
    }

    public class Texture : Object
    {
        public Texture(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();

        internal override Component Clone(GameObject owner)
        {
            Renderer copy = (Renderer) base.Clone(owner);
            copy.material = new Material();
            copy.material.mainTexture = this.material.mainTexture;
            return copy;
        }
    }

    // A box: the object's position plus and minus half its lossyScale.
    public class Collider : Behaviour
    {
    }

    public class TextMesh : Component
    {
        private string shown;

        public string text
        {
            get { return this.shown; }
            set
            {
                this.shown = value;
                Engine.Log(this.name + " text: " + value);
            }
        }
    }
}
