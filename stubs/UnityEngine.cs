// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, the MonoBehaviour
// life cycle with coroutines, time, input, PlayerPrefs and Resources. It renders nothing and runs no
// physics; the host (example/) drives the frames through Engine and delivers the contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }
    public enum KeyCode { Escape = 27 }
    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Object
    {
        public virtual string name { get; set; }

        internal virtual Object Clone() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            T copy = (T)original.Clone();
            copy.name = original.name + "(Clone)";
            if (copy is GameObject go)
            {
                Engine.sRoots.Add(go);
                if (go.activeInHierarchy) Engine.Activate(go);
            }
            return copy;
        }

        // Takes a GameObject and its children out of the scene, their scripts disabled; Unity
        // waits for the end of the frame, this stand-in does it at once.
        public static void Destroy(Object obj)
        {
            // Any object that is not a GameObject, such as a component, fails this cast and throws
            // here, while Unity's Destroy also takes a single component and removes just that one.
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform); else Engine.sRoots.Remove(go);
            foreach (GameObject g in Engine.Walk(go)) Engine.sBehaviours.RemoveAll(b => b.gameObject == g);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActive = true;
        internal bool mIsAsset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new RectTransform();
            transform.mGameObject = this;
            mComponents.Add(transform);
            if (inScene) Engine.sRoots.Add(this);
        }

        public bool activeSelf { get { return mActive; } }

        public bool activeInHierarchy
        {
            get { return mActive && !mIsAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            bool was = activeInHierarchy;
            if (!value && was) Engine.Deactivate(this);
            mActive = value;
            if (value && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.mGameObject = this;
            mComponents.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.sBehaviours.Add(b);
                if (activeInHierarchy && !Engine.sLoading) Engine.Enable(b);
            }
            return c;
        }

        public T GetComponent<T>() { return mComponents.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return mComponents.OfType<T>().ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Walk(this).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        // Unity calls the method on every script of the object; no receiver is no error here.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                Engine.Call(b, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return Engine.sRoots.SelectMany(Engine.Walk).FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.sRoots.SelectMany(Engine.Walk).FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        internal override Object Clone()
        {
            GameObject copy = new GameObject(name, false) { tag = tag, mActive = mActive };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)transform).sizeDelta;
            foreach (Component c in mComponents.Skip(1))
            {
                Component cc = (Component)c.Clone();
                cc.mGameObject = copy;
                copy.mComponents.Add(cc);
                if (cc is MonoBehaviour b) Engine.sBehaviours.Add(b);
            }
            foreach (Transform child in transform.mChildren)
            {
                GameObject cg = (GameObject)child.gameObject.Clone();
                cg.transform.mParent = copy.transform;
                copy.transform.mChildren.Add(cg.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
        public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
    }

    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Transform parent { get { return mParent; } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (mParent != null) mParent.mChildren.Remove(this); else Engine.sRoots.Remove(gameObject);
            mParent = p;
            if (p != null) p.mChildren.Add(this); else Engine.sRoots.Add(gameObject);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
        }

        // Finds a child by name, or a path of names joined by '/', inactive ones included.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.mChildren.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return mParent == null ? inParent : mParent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = mParent == null ? p : mParent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    // Every object carries one, so a GetComponent<RectTransform>() always finds its transform;
    // anchors and pivot are taken as centred, so anchoredPosition3D is the local position.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    public class MonoBehaviour : Component
    {
        internal bool mAwoken, mEnabled, mStarted;

        internal override Object Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.mAwoken = copy.mEnabled = copy.mStarted = false;
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { mOwner = this, mRoutine = routine };
            Engine.sRoutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopAllCoroutines() { Engine.sRoutines.RemoveAll(c => c.mOwner == this); }

        public void Invoke(string methodName, float time)
        {
            Engine.sInvokes.Add(Tuple.Create(this, methodName, Time.sTime + time));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal double mResumeAt;
        internal long mFrame;
        internal bool mEndOfFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public class ScriptableObject : Object { }

    public static class Time
    {
        internal static double sTime;
        public static float time { get { return (float)sTime; } }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This is fixed at 0.02 seconds and cannot be set here; in Unity 0.02 is only the default,
        /// and scripts or project settings can change it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1f;
    }

    public struct Touch
    {
        public Vector2 deltaPosition { get; set; }
        public int fingerId { get; set; }
    }

    public static class Input
    {
        internal static bool sHeld, sDown, sUp;
        internal static float sMouseX;
        internal static readonly List<KeyCode> sKeys = new List<KeyCode>();
        internal static readonly List<Touch> sTouches = new List<Touch>();

        // The host's mouse: a change of state is seen as down or up during the next frame.
        internal static void SetMouse(bool held)
        {
            if (held != sHeld) { if (held) sDown = true; else sUp = true; }
            sHeld = held;
        }

        /// <summary>
        /// Only button 0 is ever reported here, so the right and middle buttons always read as not
        /// pressed, while Unity reports all three buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
        /// <summary>
        /// Any axis other than "Mouse X" reads 0 here, while Unity reads whichever axes are set up
        /// in its input manager.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? sMouseX : 0f; }
        public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }
        public static int touchCount { get { return sTouches.Count; } }
        public static Touch GetTouch(int index) { return sTouches[index]; }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;
        public static event Action quitting;
        /// <summary>
        /// This only raises the quitting event and the program keeps running, while Unity shuts the
        /// player down; Unity ignores Quit in the editor.
        /// </summary>
        public static void Quit() { if (quitting != null) quitting(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// This writes to the console exactly as Log does, with no error marking, while Unity
        /// records the message as an error.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process and are never written
        /// out, while Unity stores PlayerPrefs on disk between sessions.
        /// </summary>
        internal static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static string GetString(string key) { return sValues.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static int GetInt(string key) { return sValues.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetString(string key, string value) { sValues[key] = value; }
        public static void SetInt(string key, int value) { sValues[key] = value; }
    }

    public static class Resources
    {
        internal static readonly List<KeyValuePair<string, Object>> sAssets = new List<KeyValuePair<string, Object>>();

        public static Object Load(string path) { return sAssets.FirstOrDefault(a => a.Key == path).Value; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return sAssets.Where(a => a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public class SpringJoint : Component { public float spring; }

    public class Material : Object { public Color color = Color.white; }

    public class MeshRenderer : Component
    {
        Material mMaterial;
        bool mOwn;
        public Material sharedMaterial { get { return mMaterial; } set { mMaterial = value; mOwn = false; } }

        // As in Unity, the first read makes this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!mOwn && mMaterial != null) { mMaterial = Object.Instantiate(mMaterial); mOwn = true; }
                return mMaterial;
            }
            set { mMaterial = value; mOwn = true; }
        }

        internal override Object Clone()
        {
            MeshRenderer copy = (MeshRenderer)base.Clone();
            copy.mOwn = false;
            return copy;
        }
    }

    public class Mesh : Object { public Bounds bounds { get; set; } }
    public class MeshFilter : Component { public Mesh mesh { get; set; } }
    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This only prints and sets isPlaying, which stays true until Stop is called; in Unity it
        /// turns false by itself when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Console.WriteLine("sound " + name); }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Component
    {
        internal readonly SortedDictionary<string, object> mParams = new SortedDictionary<string, object>();
        /// <summary>
        /// Parameters are only stored here and drive no state machine or animation, as Unity's
        /// Animator would.
        /// </summary>
        public void SetFloat(string name, float value) { mParams[name] = value; }
        public void SetBool(string name, bool value) { mParams[name] = value; }
    }

    public sealed class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }
    public sealed class HideInInspector : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName, int order) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
