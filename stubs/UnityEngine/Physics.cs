// Stand-in for the Unity engine, which can't be had here: an orthographic Camera looking along +z
// on a fixed screen size, Ray, RaycastHit, Physics.Raycast against BoxColliders.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();

        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0f);
            return new Ray(transform.position + offset, new Vector3(0f, 0f, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixel = Screen.height / (orthographicSize * 2f);
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x * pixel + Screen.width / 2f, offset.y * pixel + Screen.height / 2f, offset.z);
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// A unit box around its object's world position, scaled by the object's scale.
    /// </summary>
    public class BoxCollider : Collider
    {
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider collider in Object.FindObjectsOfType<BoxCollider>())
            {
                // A ray starting inside a box hits it at distance 0 here; Unity's Raycast skips
                // such colliders.
                float enter = 0f;
                float exit = nearest;
                Vector3 center = collider.transform.position;
                // The box stays axis-aligned here; Unity's BoxCollider turns with its object's
                // rotation.
                Vector3 size = collider.transform.lossyScale;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float half = Mathf.Abs(size[axis]) / 2f;
                    if (direction[axis] == 0f)
                    {
                        exit = (System.Math.Abs(origin[axis] - center[axis]) <= half) ? exit : -1f;
                        continue;
                    }
                    float near = (center[axis] - half - origin[axis]) / direction[axis];
                    float far = (center[axis] + half - origin[axis]) / direction[axis];
                    enter = System.Math.Max(enter, System.Math.Min(near, far));
                    exit = System.Math.Min(exit, System.Math.Max(near, far));
                }
                if (enter <= exit)
                {
                    nearest = enter;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
