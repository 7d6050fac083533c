// Stand-in for the Unity engine (UnityEngine.SceneManagement): loading a scene runs the builder the
// host registered for it.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
}
