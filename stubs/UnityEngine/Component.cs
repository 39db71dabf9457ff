// Stand-in for the Unity engine, which can't be had here: Component and MonoBehaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        // Awake, Start を呼んだか, 外されたか.
        internal bool awoken;
        internal bool started;
        internal bool destroyed;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        /// <summary>
        /// Read-only here, unlike Unity, where Component.tag can also be set.
        /// </summary>
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CloneFor(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
    }
}
