// Stand-in for the Unity engine: Transform, a 2D parent chain. World positions come from the
// parents' position, rotation about Z and scale (a negative scale mirrors); setting parent keeps
// the world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        float localAngle;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(0, 0, localAngle); }
            // This stub keeps only the z angle of the value; Unity stores the whole rotation.
            set { localAngle = value.eulerAngles.z; }
        }

        float worldAngle { get { return (parentTransform == null ? 0 : parentTransform.worldAngle) + localAngle; } }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, worldAngle); }
            set { localAngle = value.eulerAngles.z - (parentTransform == null ? 0 : parentTransform.worldAngle); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        /// <summary>
        /// The world matrix: 2x2 part (a b / c d) and translation; z is carried as an offset.
        /// </summary>
        void World(out float a, out float b, out float c, out float d, out Vector3 t)
        {
            double rad = localAngle * Math.PI / 180;
            float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
            float la = cos * localScale.x, lb = -sin * localScale.y, lc = sin * localScale.x, ld = cos * localScale.y;
            if (parentTransform == null)
            {
                a = la; b = lb; c = lc; d = ld; t = localPosition;
                return;
            }
            float pa, pb, pc, pd;
            Vector3 pt;
            parentTransform.World(out pa, out pb, out pc, out pd, out pt);
            a = pa * la + pb * lc;
            b = pa * lb + pb * ld;
            c = pc * la + pd * lc;
            d = pc * lb + pd * ld;
            // z is added without the parents' z scale in this stub; Unity scales it as it does x
            // and y.
            t = new Vector3(pa * localPosition.x + pb * localPosition.y + pt.x, pc * localPosition.x + pd * localPosition.y + pt.y, pt.z + localPosition.z);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            float a, b, c, d;
            Vector3 t;
            World(out a, out b, out c, out d, out t);
            return new Vector3(a * p.x + b * p.y + t.x, c * p.x + d * p.y + t.y, t.z + p.z);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            float a, b, c, d;
            Vector3 t;
            World(out a, out b, out c, out d, out t);
            float det = a * d - b * c;
            if (Math.Abs(det) < 1e-12f)
            {
                return Vector3.zero;
            }
            float x = p.x - t.x, y = p.y - t.y;
            return new Vector3((d * x - b * y) / det, (a * y - c * x) / det, p.z - t.z);
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keepPosition = position;
                Quaternion keepRotation = rotation;
                Vector3 keepScale = lossyScale;
                SetParentLocal(value);
                Player.Wake(gameObject);
                position = keepPosition;
                rotation = keepRotation;
                Vector3 p = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Divide(keepScale.x, p.x), Divide(keepScale.y, p.y), Divide(keepScale.z, p.z));
            }
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (worldPositionStays)
            {
                this.parent = parent;
            }
            else
            {
                SetParentLocal(parent);
                Player.Wake(gameObject);
            }
        }

        static float Divide(float a, float b) { return b == 0 ? a : a / b; }

        internal void SetParentLocal(Transform value)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Both overloads add only the z angle in this stub; Unity also rotates about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) { localAngle += eulers.z; }
        public void Rotate(float xAngle, float yAngle, float zAngle) { localAngle += zAngle; }

        /// <summary>
        /// Moves along the object's own axes, as Space.Self does.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            double rad = worldAngle * Math.PI / 180;
            float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
            position += new Vector3(cos * translation.x - sin * translation.y, sin * translation.x + cos * translation.y, translation.z);
        }
    }
}
