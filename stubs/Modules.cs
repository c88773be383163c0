// Stand-in for Unity's scene manager and texts.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static object requested;
        /// <summary>
        /// Only records the scene, while Unity actually loads it.
        /// </summary>
        public static void LoadSceneAsync(object scene) => requested = scene;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Text;
}
