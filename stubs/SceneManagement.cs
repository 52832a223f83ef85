// Stand-in for Unity's UnityEngine.SceneManagement: scenes are numbered by build index and hold
// nothing; a load switches the active index once its activation is allowed.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() => active;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = new AsyncOperation();
            void Activate()
            {
                if (!operation.allowSceneActivation)
                {
                    Engine.Schedule(0, Activate);
                    return;
                }
                active.buildIndex = sceneBuildIndex;
                Engine.Report($"scene {sceneBuildIndex} loaded");
                operation.Complete();
            }
            Engine.Schedule(0, Activate);
            return operation;
        }
    }
}
