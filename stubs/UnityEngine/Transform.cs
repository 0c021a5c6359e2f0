// Stand-in for the engine's Transform: local position, rotation and scale under a parent, so a
// child keeps its offset when its parent moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parent_;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parent_; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentLocal(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParentLocal(Transform value)
        {
            if ((object)parent_ != null) parent_.children.Remove(this);
            parent_ = value;
            if ((object)value != null)
            {
                value.children.Add(this);
                Engine.MarkPrefab(gameObject, value.gameObject.isPrefab);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        internal List<Transform> Children { get { return children; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 world = localPosition + localRotation * Vector3.Scale(localScale, p);
            return (object)parent_ == null ? world : parent_.TransformPoint(world);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if ((object)parent_ != null) p = parent_.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(v.x, localScale.x), Divide(v.y, localScale.y), Divide(v.z, localScale.z));
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 position
        {
            get { return (object)parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
            set { localPosition = (object)parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)parent_ == null ? localRotation : parent_.rotation * localRotation; }
            set { localRotation = (object)parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // Scales are multiplied per axis down the chain, ignoring rotation. Under a rotated,
            // non-uniformly scaled parent this can differ from Unity's lossyScale, which is taken
            // from the world matrix.
            get { return (object)parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, worldUp);
        }
    }
}
