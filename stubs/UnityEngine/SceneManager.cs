// Stand-in for the Unity engine, which can't be had here: scene loading.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    /// <summary>
    /// Loads at the end of the frame, as Unity does.
    /// </summary>
    public static void LoadScene(int sceneBuildIndex)
    {
        Host.sceneToLoad = sceneBuildIndex;
    }
}
