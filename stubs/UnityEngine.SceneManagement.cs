// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): scene files are not read; the
// host builds the objects of the scene that loads when sceneLoaded is raised.
using System;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene
    /// </summary>
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// Loads a scene at the end of the frame, in place of the current one
    /// </summary>
    public static class SceneManager
    {
        private static Scene _activeScene;
        private static string _pendingScene;

        // Raised once the old scene is gone, for the host to build the new one
        public static event Action<Scene> sceneLoaded;

        public static void LoadSceneAsync(string sceneName)
        {
            Debug.Log("Loading scene " + sceneName);
            _pendingScene = sceneName;
        }

        public static Scene GetActiveScene() => _activeScene;

        // The frame loop's last step: the scene asked for replaces the current one
        internal static void LoadPending()
        {
            if (_pendingScene == null)
                return;
            Engine.Unload();
            _activeScene = new Scene { name = _pendingScene };
            _pendingScene = null;
            sceneLoaded?.Invoke(_activeScene);
        }
    }
}
