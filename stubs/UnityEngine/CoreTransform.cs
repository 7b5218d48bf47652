// Stands in for the Unity engine's Transform, RectTransform and RectTransformUtility: positions in a hierarchy,
// no rotation or scale; one world unit per screen pixel.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform par;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }

		public Vector3 position
		{
			get { return par == null ? localPosition : Add (par.position, localPosition, 1); }
			set { localPosition = par == null ? value : Add (value, par.position, -1); }
		}

		static Vector3 Add (Vector3 a, Vector3 b, float k) { return new Vector3 (a.x + k * b.x, a.y + k * b.y, a.z + k * b.z); }

		public Transform parent { get { return par; } set { SetParent (value); } }

		public void SetParent (Transform p) { SetParent (p, true); }

		public void SetParent (Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals (p, par))
				return;
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			par?.children.Remove (this);
			par = p;
			p?.children.Add (this);
			if (worldPositionStays)
				position = world;
			Host.ActiveChanged (gameObject, was);
		}

		internal void Detach ()
		{
			par?.children.Remove (this);
			par = null;
		}

		public void SetSiblingIndex (int index)
		{
			// Unity also reorders root objects within the scene; here a transform without a parent
			// keeps its place.
			if (par == null)
				return;
			par.children.Remove (this);
			par.children.Insert (Math.Clamp (index, 0, par.children.Count), this);
		}

		public void SetAsLastSibling () { SetSiblingIndex (int.MaxValue); }

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
	}

	// Every GameObject here carries a RectTransform, so GetComponent<RectTransform>() always answers.
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2 (100, 100);

		// Centred on the position (pivot 0.5, 0.5).
		public Rect rect { get { return new Rect (-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

		// Bottom-left, top-left, top-right, bottom-right.
		public void GetWorldCorners (Vector3[] fourCornersArray)
		{
			Vector3 p = position;
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			fourCornersArray [0] = new Vector3 (p.x - w, p.y - h, p.z);
			fourCornersArray [1] = new Vector3 (p.x - w, p.y + h, p.z);
			fourCornersArray [2] = new Vector3 (p.x + w, p.y + h, p.z);
			fourCornersArray [3] = new Vector3 (p.x + w, p.y - h, p.z);
		}
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToWorldPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			// The camera and the rectangle are ignored and the answer is always true, unlike
			// Unity, which returns false when the screen ray misses the rectangle's plane.
			worldPoint = new Vector3 (screenPoint.x, screenPoint.y, rect.position.z);
			return true;
		}

		public static Vector2 WorldToScreenPoint (Camera cam, Vector3 worldPoint) { return new Vector2 (worldPoint.x, worldPoint.y); }
	}
}
