// Stand-ins for outside namespaces the game's code imports and uses nothing from (DOTween, the Play Games video API, Unity's social platforms).
namespace DG.Tweening {
	internal static class NamespaceAnchor { }
}

namespace GooglePlayGames.BasicApi.Video {
	internal static class NamespaceAnchor { }
}

namespace UnityEngine.SocialPlatforms {
	internal static class NamespaceAnchor { }
}
