// Stand-in for the Unity Ads service: always ready; showing an ad only prints that one was shown.
namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool IsReady() { return true; }
		public static void Show() { Engine.print("ad shown"); }
	}
}
