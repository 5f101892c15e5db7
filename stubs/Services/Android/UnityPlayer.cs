// Stand-in for the Java side of the Android build (com.unity3d.player.UnityPlayer): holds the running activity.
using HeadlessUnity;

namespace HeadlessUnity.Android {

	[JavaClass("com.unity3d.player.UnityPlayer")]
	public class UnityPlayer {
		public static readonly UnityActivity currentActivity = new UnityActivity();
	}
}
