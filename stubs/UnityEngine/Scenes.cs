// Stand-in for the Unity engine: scenes and the application. A load takes effect at the end of the
// frame; the host registers each scene's build with Engine.AddScene in build order.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName(Engine.activeScene), buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel => Engine.activeScene;
        public static void LoadLevel(int index) => Engine.LoadScene(index);
        /// <summary>Tells the host to stop.</summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class Time
    {
        /// <summary>The frame step, which is also the fixed step.</summary>
        public static float deltaTime => Engine.step;
        public static float time => (float)Engine.time;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message ?? "Null");
    }

    public class SerializeField : System.Attribute { }
    public class HideInInspector : System.Attribute { }
    public class HeaderAttribute : System.Attribute { public HeaderAttribute(string header) { } }
    public class TextAreaAttribute : System.Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    public class RangeAttribute : System.Attribute { public RangeAttribute(float min, float max) { } }
}
