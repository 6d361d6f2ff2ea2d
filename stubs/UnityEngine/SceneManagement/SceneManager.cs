// Stand-in for the engine's scene loading (see shared/engine.md): the scene that Host registered
// is destroyed at the end of the frame and built again.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);

        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(Host.SceneName(buildIndex));
    }

    public struct Scene
    {
        public Scene(string name) => this.name = name;

        public string name { get; }
    }
}
