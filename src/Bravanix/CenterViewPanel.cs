/*
 * Starts a child CenterView late, after the frame's Start calls have run, by calling Init and then
 * jumping to initPageIndex. OnSelectItem logs the centred item's name and can be hooked to the
 * select event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Bravanix
{
	/// <summary>
	/// This component should attach on the same gameobject as the CenterView component
	/// You can add additional code in the integration method as you need
	/// </summary>
	public class CenterViewPanel : MonoBehaviour
	{
		/// <summary>
		/// The page shown first, passed to GotoPage without any range check.
		/// </summary>
		public int initPageIndex;
		private CenterView _centerView;

		private IEnumerator Start()
		{
			// LateStart,make sure the CenterView's Start is invoked before the code below
			yield return new WaitForEndOfFrame();

			// caching component
			_centerView = this.GetComponentInChildren<CenterView>();

			//required, set Information about pages
			_centerView.Init();

			//required , set the initial page
			_centerView.GotoPage(initPageIndex, true);
		}

		/// <summary>
		///  This method can setting by inspector
		/// </summary>
		public void OnSelectItem()
		{
			// Relies on _centerView, which is cached only after Start's end-of-frame wait.
			print("Center View 选择了：" + _centerView.CenterItem.name);
		}




	}
}
