// Stand-in for the Unity engine's physics and camera, with no physics engine: a collider is a sphere
// of a radius that the host sets around its object, and the ground is the plane y = 0.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;

        internal bool Overlaps(Collider other) =>
            (transform.position - other.transform.position).magnitude < radius + other.radius;
    }

    public class CharacterController : Collider
    {
        // Moves the object and keeps it on or above the ground plane.
        public void Move(Vector3 motion)
        {
            Vector3 position = transform.position + motion;
            if (position.y < 0) position.y = 0;
            transform.position = position;
        }
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public static class Physics
    {
        // The nearest collider that the ray meets from outside, on a layer in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default;
            double nearest = distance;
            foreach (GameObject go in Host.scene)
            {
                if (go.destroyed || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component component in go.components)
                {
                    if (!(component is Collider collider) || collider.destroyed) continue;
                    Vector3 offset = ray.origin - go.transform.position;
                    double b = Vector3.Dot(offset, ray.direction);
                    double c = (double)offset.x * offset.x + (double)offset.y * offset.y + (double)offset.z * offset.z - (double)collider.radius * collider.radius;
                    double discriminant = b * b - c;
                    if (c <= 0 || discriminant < 0) continue;
                    double t = -b - Math.Sqrt(discriminant);
                    if (t < 0 || t > nearest) continue;
                    nearest = t;
                    hitInfo.collider = collider;
                    hitInfo.point = ray.origin + ray.direction * (float)t;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // Screen pixels, origin at the bottom left, through the camera's perspective.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 direction = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }
}
