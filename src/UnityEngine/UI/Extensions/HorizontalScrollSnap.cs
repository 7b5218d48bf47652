/*
 * The shop carousel as this project changed it. setUpItems takes the active children of content as
 * the items, a step of itemSpacing apart. Paging (NextButton, PrevButton, NextScreenCommand) moves
 * content so that the current item lies under focus, where RayCheck looks, and tells onPageChange's
 * listeners. A drag begun on an item (thisOnBegingDrag) holds the shop's buy button until release.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		[Header("Items")]
		public Transform content;
		public Transform focus;
		public float itemSpacing = 300f;
		public float pageTime = 0.15f;

		[Header("Buttons")]
		public GameObject NextButton;
		public GameObject PrevButton;

		public UnityEvent onPageChange = new UnityEvent ();

		List<Transform> items = new List<Transform> ();
		int currentPage;
		bool isDragging;
		Tweener moveTween;

		void Awake ()
		{
			NextButton.GetComponent<Button> ().onClick.AddListener (NextScreen);
			PrevButton.GetComponent<Button> ().onClick.AddListener (PreviousScreen);
		}

		void Update ()
		{
			if (isDragging && !Input.GetMouseButton (0)) {
				isDragging = false;
				UnlockablesManager.Ins.isDraggin = false;
			}
		}

		public void setUpItems ()
		{
			items.Clear ();
			foreach (Transform child in content) {
				if (child.gameObject.activeSelf)
					items.Add (child);
			}

			for (int i = 0; i < items.Count; i++)
				items[i].localPosition = new Vector3 (i * itemSpacing, 0, 0);

			if (currentPage > items.Count - 1)
				currentPage = 0;
			moveToPage (0);
		}

		public void NextScreen ()
		{
			if (currentPage < items.Count - 1)
				goToScreen (currentPage + 1);
		}

		public void PreviousScreen ()
		{
			if (currentPage > 0)
				goToScreen (currentPage - 1);
		}

		public void NextScreenCommand (int _page)
		{
			if (_page >= 0 && _page < items.Count)
				goToScreen (_page);
		}

		public void thisOnBegingDrag (PointerEventData eventData)
		{
			isDragging = true;
			UnlockablesManager.Ins.isDraggin = true;
		}

		void goToScreen (int _page)
		{
			currentPage = _page;
			moveToPage (pageTime);
			onPageChange.Invoke ();
		}

		// Moves content along x by the distance from the current item to focus.
		void moveToPage (float _time)
		{
			moveTween.Kill ();
			Vector3 _pos = content.position;
			_pos.x += focus.position.x - items[currentPage].position.x;
			if (_time <= 0)
				content.position = _pos;
			else
				moveTween = content.DOMove (_pos, _time);
		}
	}
}
