/*
 * Stand-in for the Unity engine (not the real one): RectTransform, the UI Text and Slider,
 * EventTrigger drags, scene loading and the NavMeshAgent.
 */
using System.Linq;

namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Rect rect;
        public Vector2 anchoredPosition;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name { get { return Engine.sceneNames[buildIndex]; } }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the start of the next frame: every object but those kept goes.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.loadScene = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { LoadScene(Engine.sceneNames.IndexOf(sceneName)); }

        /// <summary>Loads once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.pending = new AsyncOperation { index = sceneBuildIndex };
        }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        private Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>Walks straight toward the destination at its speed.</summary>
        void Update()
        {
            if (destination == null) return;
            var way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
        }
    }
}
