/*
 * Keeps the CenterViewItem entries under its ScrollRect's content in child order, numbers them,
 * and moves the content so that the chosen entry stands in the middle of the view. onSelect is
 * invoked by an entry when the centred one is clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;


namespace Bravanix
{
	public class CenterView : MonoBehaviour
	{
		public UnityEvent onSelect = new UnityEvent();

		private List<CenterViewItem> _items = new List<CenterViewItem>();
		private int _centerIndex;

		/// <summary>
		/// The entry now in the middle.
		/// </summary>
		public GameObject CenterItem
		{
			get { return _items[_centerIndex].gameObject; }
		}

		/// <summary>
		/// Gathers the active entries under the content and gives each its index.
		/// </summary>
		public void Init()
		{
			_items.Clear();
			_items.AddRange(GetComponent<ScrollRect>().content.GetComponentsInChildren<CenterViewItem>());
			for (int i = 0; i < _items.Count; i++)
				_items[i].index = i;
			_items.Sort();
		}

		/// <summary>
		/// Centres the entry with that index, at once or with a short move.
		/// </summary>
		public void GotoPage(int index, bool immediately)
		{
			_centerIndex = index;
			ScrollRect scroll = GetComponent<ScrollRect>();
			RectTransform content = scroll.content;
			Vector3 offset = transform.position - _items[index].transform.position;
			if (scroll.horizontal)
				offset.y = 0;
			else
				offset.x = 0;
			if (immediately)
				content.position += offset;
			else
				content.DOLocalMove(content.parent.InverseTransformPoint(content.position + offset), 0.3f);
		}
	}
}
