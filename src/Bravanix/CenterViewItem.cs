/*
 * Marks one entry of a CenterView carousel and turns pointer clicks into either a move to that
 * entry or the group's select event. The index field, which is protected internal and not assigned
 * in this class, is the only key: clicks compare it with the current centre item's index, and
 * CompareTo orders items by it so a collection of them can be sorted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


namespace Bravanix
{
	/// <summary>
	/// User interface center item.
	/// </summary>
	/// <remarks>
	/// set clickToCenter=true: Click the item, center view switch to the item.
	/// set clickToCenter=false, must center on the item. Click the item to execute onClick event.
	/// </remarks>
	[AddComponentMenu("UI/Center View", 1351), RequireComponent(typeof(RectTransform))]
	public class CenterViewItem : MonoBehaviour, IPointerClickHandler, IComparable
	{
		//---------------	index in group	---------------  
		protected internal int index;

		//---------------	true : click to center	---------------  
		[HideInInspector]
		public bool clickToCenter = true;

		public void OnPointerClick(PointerEventData eventData)
		{
			//if multi touch, do nothing
			if (Input.touchCount > 1)
				return;

			// The nearest CenterView up the hierarchy owns this item, and its CenterItem is the
			// entry now in the middle.
			CenterView activeGroup = GetComponentInParent<CenterView>();

			if (clickToCenter)
			{
				//if click the not centered item, switch to the centred item 
				if (activeGroup.CenterItem.GetComponent<CenterViewItem>().index != this.index)
				{
					activeGroup.GotoPage(this.index, true);
				}
				else
				{
					//if clicked the item in the centraled group, execute the group's select event  
					activeGroup.onSelect.Invoke();
				}
			}
			else
			{
				//if clicked the item in the centraled group, execute the group's select event  
				if (activeGroup.CenterItem.GetComponent<CenterViewItem>().index == this.index)
				{
					activeGroup.onSelect.Invoke();
				}
			}
		}


		//less,-1 ; more,1 ; equal 0
		public int CompareTo(System.Object other)
		{
			// Orders by index alone: an item with index 2 against one with 5 gives -1, and 5
			// against 5 gives 0.
			CenterViewItem tOther = other as CenterViewItem;
			if (this.index > tOther.index)
				return 1;
			if (this.index < tOther.index)
				return -1;
			return 0;
		}


	}
}
