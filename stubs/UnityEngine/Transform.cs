// Stand-in for the Unity engine (4.x API): the transform hierarchy with local and world space.
// Not Unity's code: a plain host written from what the scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each transform's local position, rotation and scale and derives the world values by
    /// composing them up the parent chain. Setting the parent property works out new local values
    /// so the world ones stay put. Attach links a child and keeps its local values, and Detach
    /// removes it from its parent's child list.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPos = position;
                Quaternion worldRot = rotation;
                Vector3 worldScale = lossyScale;
                Detach();
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = worldPos;
                rotation = worldRot;
                localScl = value == null ? worldScale : Vector3.Scale(worldScale, Vector3.Inverse(value.lossyScale));
                Engine.Wake(gameObject);
            }
        }

        /// <summary>Joins parent keeping the local values, as a clone's children do.</summary>
        internal void Attach(Transform parent)
        {
            parentTransform = parent;
            parent.children.Add(this);
        }

        internal void Detach()
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = null;
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            return Vector3.Scale(Quaternion.Inverse(rotation) * (point - position), Vector3.Inverse(lossyScale));
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localRot = localRot * Quaternion.Euler(eulerAngles);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }
    }
}
