// A stand-in for the Unity engine: objects, components and transforms, with the part of their
// behaviour that the game's scripts rely on. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Destroys a GameObject at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are destroyed in this stub; a Component, asset or other Object
            // passed here is ignored, whereas Unity's Destroy also removes a single component or
            // destroys an asset.
            if (obj is GameObject go) Engine.destroying.Add(go);
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Instantiate(original, (Vector3?)position, rotation);

        /// <summary>Copies the whole hierarchy into the scene; Awake and OnEnable run on the copy when it is active.</summary>
        static T Instantiate<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(root, map);
            copy.name = root.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation; }
            Engine.SetInScene(copy, true);
            return (T)map[original];
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            map[original] = copy;
            foreach (Component component in original.components)
            {
                Component made = component is Transform ? copy.transform : (Component)Activator.CreateInstance(component.GetType());
                if (made != copy.transform) { made.gameObject = copy; copy.components.Add(made); }
                map[component] = made;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>
        /// The engine's own fields are all copied, a script's public and [SerializeField] ones;
        /// a reference into the copied hierarchy points at its counterpart.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (type.Assembly != typeof(Object).Assembly && !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = field.GetValue(from);
                    if (value is Object obj && map.TryGetValue(obj, out Object counterpart)) value = counterpart;
                    // Arrays and lists are set by reference here, so the copy shares them with the
                    // original, whereas Unity's Instantiate gives the clone its own copies of
                    // serialized arrays and lists.
                    field.SetValue(to, value);
                }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;

        public override bool Equals(object other) => other is Object obj ? this == obj : base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool inScene;
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        /// <summary>The new object joins the loaded scene.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool join)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (join) { inScene = true; Engine.objects.Add(this); }
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, no Awake or OnEnable runs when a MonoBehaviour is added to an active
        /// object in the scene, and components named by RequireComponent are not added.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>Awake and OnEnable when the object comes alive in the scene; OnDisable and the end of its coroutines when it goes.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            if (!value) foreach (GameObject go in ActiveHierarchy()) Engine.Disable(go);
            activeSelf = value;
            if (value) foreach (GameObject go in ActiveHierarchy()) Engine.Enable(go);
        }

        /// <summary>This object and every descendant that is active in the scene.</summary>
        internal List<GameObject> ActiveHierarchy()
        {
            var list = new List<GameObject>();
            if (activeInHierarchy) Collect(this, list, true);
            return list;
        }

        internal static void Collect(GameObject go, List<GameObject> list, bool activeOnly)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
                if (!activeOnly || child.gameObject.activeSelf) Collect(child.gameObject, list, activeOnly);
        }

        internal string Path => transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name;

        /// <summary>Active scene objects only; a name with '/' is matched against the end of the object's path.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(go => go.activeInHierarchy && (go.Path == name || go.Path.EndsWith("/" + name)));

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script. Its messages (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI, OnDisable and the
    /// trigger messages) are methods found by name, public or private, on its class or a base class.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, time, 0));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation(this, methodName, time, repeatRate));

        public void CancelInvoke() => Engine.invokes.RemoveAll(invocation => invocation.owner == this);

        /// <summary>Runs at once up to the first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName) =>
            Engine.coroutines.RemoveAll(coroutine => coroutine.owner == this && coroutine.name == methodName);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the local values; the child follows the parent's scene or prefab.</summary>
        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position, rotation and scale by changing the
            // local values; this stub keeps the local values, so the child's world position,
            // rotation and scale change to follow the new parent.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                if (value != null && gameObject.inScene != value.gameObject.inScene) Engine.SetInScene(gameObject, value.gameObject.inScene);
            }
        }

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value
                : Vector3.Unscale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        /// <summary>Setting it turns the transform so that its up axis points along the value.</summary>
        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation) => position += TransformDirection(translation);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        /// <summary>A direct child by name.</summary>
        public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);
    }
}
