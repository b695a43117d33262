// Stand-in for the Unity engine's scene loading and player loop
// (UnityEngine.SceneManagement.SceneManager). Its only additions to Unity's API are Register,
// which the host calls with the code that builds a scene, and RunFrame, which plays one frame.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static Dictionary<int, System.Action> builders = new Dictionary<int, System.Action>();
        static int activeIndex;
        static int pending = -1;

        public static void Register(int buildIndex, System.Action build)
        {
            builders[buildIndex] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex };
        }

        /// <summary>
        /// The old objects go, the builder runs and GetActiveScene changes, all at once. Unity's
        /// LoadScene finishes the load in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = -1;
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            invokes.Clear();
            activeIndex = sceneBuildIndex;
            builders[sceneBuildIndex]();
        }

        /// <summary>
        /// Only a pending index is kept and nothing is returned, unlike Unity, which returns an
        /// AsyncOperation. The load happens at the start of the next RunFrame.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static void RunFrame(float dt)
        {
            if (pending >= 0)
            {
                LoadScene(pending);
            }
            List<MonoBehaviour> waking;
            do
            {
                waking = Scripts(s => !s.awoken);
                foreach (MonoBehaviour s in waking)
                {
                    s.awoken = true;
                    s.Call("Awake");
                }
            } while (waking.Count > 0);
            foreach (MonoBehaviour s in Scripts(s => s.enabled && !s.started))
            {
                s.started = true;
                s.Call("Start");
            }
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (GameObject go in objects)
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (go.activeInHierarchy && body != null && !body.isKinematic)
                {
                    go.transform.position += body.velocity * Time.deltaTime;
                }
            }
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.due <= Time.time && invokes.Remove(invoke) && invoke.target != null)
                {
                    invoke.target.Call(invoke.method);
                }
            }
            foreach (MonoBehaviour s in Scripts(s => s.started))
            {
                if (s != null && s.gameObject.activeInHierarchy && s.enabled)
                {
                    s.Call("Update");
                }
            }
        }

        // The scripts on active objects of the loaded scene that match.
        static List<MonoBehaviour> Scripts(System.Predicate<MonoBehaviour> match)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour s && go.activeInHierarchy && match(s))
                    {
                        found.Add(s);
                    }
                }
            }
            return found;
        }
    }
}
