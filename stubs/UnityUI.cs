// Stand-in for Unity's UI, event and scene modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): only what the scripts and the host call.
// The host delivers pointer events to these handlers as Unity's event system does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { mListeners.Add(call); }
        public void RemoveListener(UnityAction call) { mListeners.Remove(call); }
        public void Invoke() { foreach (UnityAction call in mListeners.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        internal bool mPointerOver;
        public bool IsPointerOverGameObject() { return mPointerOver; }
        public bool IsPointerOverGameObject(int pointerId) { return mPointerOver; }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic { public Sprite sprite; }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }

        // Listeners added at run time are not part of a copy.
        internal override Object Clone()
        {
            Button copy = (Button)base.Clone();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    // Lays its active children out in a row, each as wide as its sizeDelta, centred on this
    // object; Unity's layout pass does it before the frame ends, this does it in Update.
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        void Update()
        {
            Transform[] row = Enumerable.Range(0, transform.childCount).Select(transform.GetChild).Where(t => t.gameObject.activeSelf).ToArray();
            float x = -row.Sum(t => ((RectTransform)t).sizeDelta.x) / 2;
            foreach (Transform t in row)
            {
                float w = ((RectTransform)t).sizeDelta.x;
                t.localPosition = new Vector3(x + w / 2, t.localPosition.y, t.localPosition.z);
                x += w;
            }
        }
    }

    // Drags its content with the pointer along its axis; no inertia or elasticity.
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool horizontal = true;
        Vector3 mContentStart;
        Vector2 mPointerStart;

        public void OnBeginDrag(PointerEventData eventData)
        {
            mContentStart = content.localPosition;
            mPointerStart = eventData.position;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 d = eventData.position - mPointerStart;
            content.localPosition = mContentStart + (horizontal ? new Vector3(d.x, 0, 0) : new Vector3(0, d.y, 0));
        }

        public void OnEndDrag(PointerEventData eventData) { }
    }
}

namespace UnityEngine
{
    public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the current frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.sPendingScene = sceneName;
            return new AsyncOperation();
        }
    }
}
