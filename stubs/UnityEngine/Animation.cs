// Stand-in for the Unity engine: Animator and Animation. Nothing moves: each keeps what it was last asked to play.
using System.Collections.Generic;

namespace UnityEngine {

	public class Animator : Behaviour {
		static Dictionary<int, string> names = new Dictionary<int, string>();
		public string last_trigger;

		public static int StringToHash(string name) {
			int hash = 17;
			foreach (char c in name) hash = hash * 31 + c;
			names[hash] = name;
			return hash;
		}

		public void SetTrigger(int id) {
			last_trigger = names.ContainsKey(id) ? names[id] : id.ToString();
		}
	}

	public class Animation : Behaviour {
		public string last_clip;

		public bool Play(string animation) {
			last_clip = animation;
			return true;
		}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}
}
