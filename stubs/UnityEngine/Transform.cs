// Stand-in for the Unity engine's Transform, in 2D: a local position, z angle and scale under a parent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 local;
        float angle;
        Vector3 scale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get => scale; set => scale = value; }

        float WorldAngle => (parent == null ? 0 : parent.WorldAngle) + angle;

        internal Vector3 lossyScale
        {
            get
            {
                var p = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }

        public Vector3 position
        {
            get => parent == null ? local : parent.Point(local);
            set => local = parent == null ? value : parent.InversePoint(value);
        }

        /// <summary>World angles; z reads back in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                var z = WorldAngle % 360;
                if (z < 0) z += 360;
                return new Vector3(0, 0, z >= 360 ? z - 360 : z);
            }
            // Only the z angle is kept; x and y are dropped, unlike Unity, which keeps all three.
            set => angle = value.z - (parent == null ? 0 : parent.WorldAngle);
        }

        internal Vector3 Point(Vector3 p)
        {
            var s = lossyScale;
            return position + Rotate(new Vector3(p.x * s.x, p.y * s.y, p.z * s.z), WorldAngle);
        }

        Vector3 InversePoint(Vector3 p)
        {
            var s = lossyScale;
            var d = Rotate(p - position, -WorldAngle);
            return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
        }

        internal static Vector3 Rotate(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        /// <summary>Keeps the world position, angle and scale.</summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldAngle = WorldAngle;
            var worldScale = lossyScale;
            Attach(newParent);
            var p = newParent == null ? new Vector3(1, 1, 1) : newParent.lossyScale;
            scale = new Vector3(worldScale.x / p.x, worldScale.y / p.y, worldScale.z / p.z);
            angle = worldAngle - (newParent == null ? 0 : newParent.WorldAngle);
            position = worldPosition;
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        internal void CopyLocal(Transform source, Transform newParent)
        {
            Attach(newParent);
            local = source.local;
            angle = source.angle;
            scale = source.scale;
        }

        /// <summary>A direct child by name.</summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
    }
}
