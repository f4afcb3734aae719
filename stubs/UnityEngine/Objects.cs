// Stand-in for the Unity engine's objects and components: only the members that the game's scripts,
// the example and the tests call. There is no parent hierarchy, so position and localPosition are
// one value. Engine.cs runs the frames that call Awake, Start and Update.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
                Engine.Routines.ForEach(r => r.done |= !r.invoke && r.owner.gameObject == this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here. Unity calls Awake during AddComponent on an active object, while
            // this stub waits for the next frame.
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Pending.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the named method on every component that has it, active or not.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                MethodInfo method = Engine.Method(component, methodName);
                if (method == null)
                    continue;
                received = true;
                Engine.Call(component, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        /// <summary>Unlike Unity's, this finds inactive objects too, so the host can reach them.</summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, false);

        public void StopAllCoroutines() => Engine.Routines.ForEach(r => r.done |= !r.invoke && r.owner == this);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Start(this, Repeat(Engine.Method(this, methodName), time, repeatRate), true);

        IEnumerator Repeat(MethodInfo method, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                method.Invoke(this, null);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);

        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        /// <summary>
        /// Read-only here; Unity's eulerAngles can also be set.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles => rotation.eulerAngles;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject gameObject) => this.gameObject = gameObject;
    }
}
