/*
 * Fades a canvas group in or out over 0.3 seconds and runs an optional callback when the fade
 * ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LoadUIView : MonoBehaviour
{
	public CanvasGroup canv;


	public void EndLoadView (System.Action _callback = null)
	{
		
		// The callback runs before the object is deactivated.
		canv.DOFade (0f, 0.3f).OnComplete (() => {
			if (_callback != null)
				_callback ();
			gameObject.SetActive (false);
		});
	}

	public void StartoadView (System.Action _callback = null)
	{
		gameObject.SetActive (true);
		canv.DOFade (1f, 0.3f).OnComplete (() => {
			if (_callback != null)
				_callback ();
		});
	}
}
