// Stand-in for Unity's UI, events and scene manager (namespaces UnityEngine.UI, UnityEngine.UIElements,
// UnityEngine.Events and UnityEngine.SceneManagement). Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                listener();
            }
        }
    }

    public class UnityEvent<T0, T1>
    {
        readonly List<UnityAction<T0, T1>> listeners = new List<UnityAction<T0, T1>>();

        public void AddListener(UnityAction<T0, T1> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var listener in listeners.ToArray())
            {
                listener(arg0, arg1);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Image : Component
    {
    }
}

namespace UnityEngine.UIElements
{
    public class Image
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // Loads are carried out at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0)
            {
                Debug.Log("Scene '" + sceneName + "' is not in the build order");
                return;
            }
            LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            // The index is not checked here, unlike Unity, which logs an error for an index
            // outside the build order.
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.SceneName };
        }
    }
}
