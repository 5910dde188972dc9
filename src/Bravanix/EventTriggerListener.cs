/*
 * Relays Unity's pointer click, down, enter, exit and up callbacks as C# events that pass the
 * receiving GameObject and the event data. Get returns the object's existing listener or adds one,
 * so repeated calls share a single component and subscribers accumulate on it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Bravanix
{
	public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
	{
		public delegate void VoidDelegate(GameObject go, PointerEventData eventData);
		public event VoidDelegate OnClick;
		public event VoidDelegate OnDown;
		public event VoidDelegate OnEnter;
		public event VoidDelegate OnExit;
		public event VoidDelegate OnUp;
		public static EventTriggerListener Get(GameObject go)
		{
			EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
			if (listener == null) listener = go.AddComponent<EventTriggerListener>();
			return listener;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// Each handler skips the call when nobody has subscribed, since invoking a null event
			// would throw.
			if (OnClick != null)
				OnClick(gameObject, eventData);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (OnDown != null)
				OnDown(gameObject, eventData);
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (OnEnter != null)
				OnEnter(gameObject, eventData);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			if (OnExit != null)
				OnExit(gameObject, eventData);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (OnUp != null)
				OnUp(gameObject, eventData);
		}
	}

}
