// Stand-in for Unity's scene manager: a scene is the code registered for its name with Engine.RegisterScene
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static event Action<string, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.Scenes[sceneName]();
            if (sceneLoaded != null)
            {
                sceneLoaded(sceneName, mode);
            }
        }
    }
}
