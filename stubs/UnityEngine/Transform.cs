// A stand-in for the Unity engine: the hierarchy of transforms and the values set on them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }

        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // World position is only the sum of local positions up the chain, unlike Unity, which
            // also applies each parent's rotation and scale.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        /// <summary>The x axis in the plane of the screen: only the rotation about z is kept.</summary>
        public Vector3 right
        {
            get { float a = localRotation.eulerAngles.z * Mathf.PI / 180f; return new Vector3((float)System.Math.Cos(a), (float)System.Math.Sin(a), 0); }
            set { localRotation = Quaternion.Euler(0, 0, (float)(System.Math.Atan2(value.y, value.x) * 180 / System.Math.PI)); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 world = position;
            List<GameObject> before = Scene.ActiveSubtree(go);
            if (parentT != null) parentT.children.Remove(this);
            else Scene.Unroot(go);
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
                // A prefab child stays an asset; an object moved into the scene joins it.
                go.isAsset = p.go.isAsset;
            }
            else if (!go.isAsset) Scene.Register(go);
            if (worldPositionStays) position = world;
            Scene.ActivationChanged(before, Scene.ActiveSubtree(go));
        }

        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            // A root keeps its place in this stub, unlike Unity, which reorders root objects in
            // the scene.
            if (parentT == null) return;
            parentT.children.Remove(this);
            if (index < 0) index = 0;
            if (index > parentT.children.Count) index = parentT.children.Count;
            parentT.children.Insert(index, this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>
        /// Children by name or "a/b" path, inactive ones too. On a placeholder a missing child is
        /// made blank, as the prefab held it.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform child in t.children)
                    if (child.go.name == part && !child.go.destroyed) { next = child; break; }
                if (next == null)
                {
                    if (!t.go.placeholder) return null;
                    next = Scene.MakePlaceholderChild(t, part);
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        /// <summary>
        /// Only the offset by position is applied, unlike Unity, which also applies rotation and
        /// scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + p; }
        public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // The inset becomes localPosition and the anchors stay as they are, unlike Unity,
            // which moves the anchors to that edge and measures from it.
            if (edge == Edge.Left || edge == Edge.Right) { sizeDelta.x = size; localPosition.x = inset; }
            else { sizeDelta.y = size; localPosition.y = inset; }
        }
    }
}
