// Stand-in for the Unity engine, which can't be had here and is not rebuilt: its UI, event and scene
// management parts, with only the members that the game's scripts call. Nothing is drawn.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(int buildIndex) => this.buildIndex = buildIndex;
        public int buildIndex { get; }
        public string name => Host.scenes[buildIndex].name;
        public string path => "Assets/Scenes/" + name + ".unity";
    }

    /// <summary>One scene at a time, from the host's list; a load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Enumerable.Range(0, Host.scenes.Count)
            .First(i => new Scene(i).name == sceneName || new Scene(i).path == sceneName));

        public static Scene GetActiveScene() => new Scene(Host.activeScene);
        public static Scene GetSceneAt(int index) => GetActiveScene();
    }
}
