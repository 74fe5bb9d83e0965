// A stand-in for Unity's UnityEngine.SceneManagement, not Unity itself: scenes are built in code by what
// the example registers for their names, and RunFrame plays Unity's player loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => SceneManager.objects.Where(gameObject => gameObject.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string activeScene;
        static string pendingScene;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>
        /// Loads at the end of the frame, as in Unity.
        /// </summary>
        public static void LoadScene(string sceneName) => pendingScene = sceneName;

        /// <summary>
        /// Stand-in only: what builds the objects of the named scene.
        /// </summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>
        /// Stand-in only: runs one frame (Starts, Updates, then a pending scene load); true when a scene
        /// was loaded.
        /// </summary>
        public static bool RunFrame()
        {
            foreach (var behaviour in Running())
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Message("Start");
                }
            }
            foreach (var behaviour in Running())
            {
                if (behaviour.started && Live(behaviour)) behaviour.Message("Update");
            }
            if (pendingScene == null)
            {
                return false;
            }
            foreach (var gameObject in objects.ToArray()) Object.Destroy(gameObject);
            activeScene = pendingScene;
            pendingScene = null;
            builders[activeScene]();
            return true;
        }

        static MonoBehaviour[] Running() => objects.SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToArray();

        static bool Live(MonoBehaviour behaviour) => behaviour.gameObject.activeInHierarchy && !behaviour.destroyed;
    }
}
