// Stand-in for the Unity engine: Camera, sprites, 2D colliders and Physics2D. Nothing is drawn.
using System.Linq;

namespace UnityEngine {

	/** An orthographic camera looking along z, at its position */
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return Engine.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled); }
		}

		float half_width { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 point) {
			Vector3 center = transform.position;
			return new Vector3(center.x + (point.x * 2 - 1) * half_width, center.y + (point.y * 2 - 1) * orthographicSize, center.z + point.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			return ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 point) {
			Vector3 center = transform.position;
			return new Vector3(((point.x - center.x) / half_width + 1) / 2 * Screen.width, ((point.y - center.y) / orthographicSize + 1) / 2 * Screen.height, point.z - center.z);
		}
	}

	/** A blank placeholder: a name and a size in world units */
	public class Sprite : Object {
		public Vector2 size;

		public Sprite(string name, float width = 1, float height = 1) {
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;

		public virtual bool OverlapPoint(Vector2 point) {
			return false;
		}
	}

	/** The sprite's rectangle, a unit square without one, through the object's position, rotation and scale */
	public class PolygonCollider2D : Collider2D {
		public override bool OverlapPoint(Vector2 point) {
			SpriteRenderer renderer = GetComponent<SpriteRenderer>();
			Vector2 size = renderer != null && renderer.sprite != null ? renderer.sprite.size : new Vector2(1, 1);
			Vector3 local = transform.to_local(point);
			return Mathf.Abs(local.x) <= size.x / 2 && Mathf.Abs(local.y) <= size.y / 2;
		}
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
	}

	public static class Physics2D {
		/** Every enabled collider of an active object that contains the point, nearest the camera first */
		public static Collider2D[] OverlapPointAll(Vector2 point) {
			return Engine.objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Collider2D>())
				.Where(collider => collider.enabled && collider.OverlapPoint(point))
				.OrderBy(collider => collider.transform.position.z).ToArray();
		}
	}
}
