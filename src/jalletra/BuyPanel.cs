/*
 * A side panel that ShowPanel toggles, sliding it 290 units right of its start x in 0.25 s and
 * back in 0.5 s, with canvasBlocker active while it is out. A click on the blocker only fires
 * hideEvent.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace jalletra
{
	public class BuyPanel : MonoBehaviour
	{

		public GameObject canvasBlocker;
		public UnityEvent hideEvent;

		private GameObject[] snails;

		private bool isShow = false;

		private float posX;

		public void OnEnable()
		{
			// Paired with the removal in OnDisable, so each enable adds the handler once and each
			// disable takes it off.
			canvasBlocker.GetComponent<MyCanvasBlocker>().OnClick += OnBlockerClick;
		}

		public void OnDisable()
		{
			canvasBlocker.GetComponent<MyCanvasBlocker>().OnClick -= OnBlockerClick;
		}

		private void OnBlockerClick()
		{
			hideEvent.Invoke();
		}

		public void Start()
		{
			posX = transform.localPosition.x;
		}


		public void ShowPanel()
		{
			if (!isShow)
			{
				isShow = true;
				transform.DOLocalMoveX(posX + 290, 0.25f).SetEase(Ease.Linear);
			}
			else
			{
				isShow = false;
				transform.DOLocalMoveX(posX, 0.5f).SetEase(Ease.Linear);
			}
			canvasBlocker.SetActive(isShow);
		}
	}
}
