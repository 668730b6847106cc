// Stand-in for the Unity engine (UnityEngine): a plain perspective Camera, colliders as plain
// spheres or boxes around their transform, and Physics.Raycast against them.
using System;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60f;

        float tanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float aspect { get { return (float)Screen.width / Screen.height; } }

        Vector3 ViewDirection(Vector3 screen) {
            return new Vector3((2f * screen.x / Screen.width - 1f) * tanHalf * aspect, (2f * screen.y / Screen.height - 1f) * tanHalf, 1f);
        }

        public Ray ScreenPointToRay(Vector3 position) {
            // The ray starts at the camera position here; Unity starts it on the near clip plane.
            return new Ray(transform.position, transform.rotation * ViewDirection(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return transform.position + transform.rotation * (ViewDirection(position) * position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = local.x / (local.z * tanHalf * aspect), y = local.y / (local.z * tanHalf);
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public struct RaycastHit {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public abstract class Collider : Component {
        public bool enabled = true;
        public Vector3 center;
        internal abstract bool Hit(Ray ray, out float distance);
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;

        internal override bool Hit(Ray ray, out float distance) {
            var s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            var toCenter = transform.TransformPoint(center) - ray.origin;
            float along = Vector3.Dot(toCenter, ray.direction);
            float d2 = toCenter.sqrMagnitude - along * along;
            distance = along - Mathf.Sqrt(Mathf.Max(0f, r * r - d2));
            if (distance < 0f) distance = 0f;
            return d2 <= r * r && along + r >= 0f;
        }
    }

    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is tested axis-aligned in world space and ignores the transform's rotation,
        /// whereas a Unity BoxCollider turns with its object.
        /// </summary>
        internal override bool Hit(Ray ray, out float distance) {
            var s = Vector3.Scale(size, transform.lossyScale);
            var c = transform.TransformPoint(center);
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] middle = { c.x, c.y, c.z }, half = { Mathf.Abs(s.x) * 0.5f, Mathf.Abs(s.y) * 0.5f, Mathf.Abs(s.z) * 0.5f };
            float near = 0f, far = float.MaxValue;
            distance = 0f;
            for (int i = 0; i < 3; i++) {
                float o = origin[i], d = direction[i], lo = middle[i] - half[i], hi = middle[i] + half[i];
                if (Mathf.Abs(d) < 1e-9f) {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }

    public static class Physics {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (var c in GameObject.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())) {
                // A ray that starts inside a sphere or box counts here as a hit at distance 0, but
                // Unity skips colliders that contain the ray origin; no layer mask is applied
                // either.
                if (c.enabled && c.Hit(ray, out float d) && d <= best) {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
