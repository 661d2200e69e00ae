// Stand-in for the Unity engine: Transform, for a 2D game (rotation about z only).
// World math follows the parents' position, z rotation and scale; z itself is not scaled.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {
		Transform parent_transform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		float local_rotation;

		public Transform parent { get { return parent_transform; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		public Vector3 localEulerAngles {
			get { return new Vector3(0, 0, ((local_rotation % 360) + 360) % 360); }
			// Only z is kept here and x and y are dropped in this stub, unlike Unity, which stores
			// a full 3D rotation built from all three angles.
			set { local_rotation = value.z; }
		}

		public void Rotate(Vector3 eulers) {
			// Only the z angle is added in this stub, unlike Unity's Rotate, which turns the
			// object about all three axes.
			local_rotation += eulers.z;
		}

		internal float world_rotation { get { return local_rotation + (parent_transform == null ? 0 : parent_transform.world_rotation); } }

		internal Vector3 lossy_scale {
			get {
				Vector3 scale = parent_transform == null ? new Vector3(1, 1, 1) : parent_transform.lossy_scale;
				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}

		/** A point in this transform's space to world space */
		internal Vector3 to_world(Vector3 point) {
			double angle = local_rotation * Math.PI / 180;
			float x = point.x * localScale.x, y = point.y * localScale.y;
			Vector3 moved = new Vector3(localPosition.x + (float)(x * Math.Cos(angle) - y * Math.Sin(angle)),
			                            localPosition.y + (float)(x * Math.Sin(angle) + y * Math.Cos(angle)),
			                            localPosition.z + point.z);
			return parent_transform == null ? moved : parent_transform.to_world(moved);
		}

		/** A world point to this transform's space */
		internal Vector3 to_local(Vector3 point) {
			Vector3 outer = parent_transform == null ? point : parent_transform.to_local(point);
			double angle = local_rotation * Math.PI / 180;
			float dx = outer.x - localPosition.x, dy = outer.y - localPosition.y;
			return new Vector3((float)(dx * Math.Cos(angle) + dy * Math.Sin(angle)) / localScale.x,
			                   (float)(-dx * Math.Sin(angle) + dy * Math.Cos(angle)) / localScale.y,
			                   outer.z - localPosition.z);
		}

		public Vector3 position {
			get { return parent_transform == null ? localPosition : parent_transform.to_world(localPosition); }
			set { localPosition = parent_transform == null ? value : parent_transform.to_local(value); }
		}

		public void SetParent(Transform new_parent, bool worldPositionStays = true) {
			Vector3 world_position = position;
			float rotation = world_rotation;
			Vector3 scale = lossy_scale;
			if (parent_transform != null) parent_transform.children.Remove(this);
			parent_transform = new_parent;
			if (new_parent != null) new_parent.children.Add(this);
			if (worldPositionStays) {
				Vector3 parent_scale = new_parent == null ? new Vector3(1, 1, 1) : new_parent.lossy_scale;
				local_rotation = rotation - (new_parent == null ? 0 : new_parent.world_rotation);
				localScale = new Vector3(scale.x / parent_scale.x, scale.y / parent_scale.y, scale.z / parent_scale.z);
				position = world_position;
			}
			Engine.refresh(tree());
		}

		/** This object and all below it, parents first */
		internal List<GameObject> tree() {
			List<GameObject> objects = new List<GameObject>();
			objects.Add(gameObject);
			foreach (Transform child in children) objects.AddRange(child.tree());
			return objects;
		}
	}
}
