// Stand-in for the Unity engine, which can't be had here: Object and Instantiate, with Unity's
// semantics (the whole hierarchy is cloned, references inside it point at the clones).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = original.CloneTree(parent, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.localRotation = (parent == null ? rotation : Quaternion.Inverse(parent.rotation) * rotation);
            foreach (Object copy in map.Values)
            {
                if (copy is Component component)
                {
                    Remap(component, map);
                }
            }
            Host.WakeTree(clone);
            return clone;
        }

        /// <summary>
        /// The components of type T on the active objects of the loaded scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        // 複製の中を指すフィールドを複製側へ付け替える.
        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (System.Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object copy))
                    {
                        field.SetValue(component, copy);
                    }
                }
            }
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeFieldAttribute : System.Attribute
    {
    }
}
