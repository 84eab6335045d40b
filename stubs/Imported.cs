// Stand-ins for DOTween (DG.Tweening) and Unity's scene management (UnityEngine.SceneManagement): the menu
// scripts import both and call nothing of them, so each namespace holds one empty type.
namespace DG.Tweening {
	public static class DOTween {
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
	}
}
