/*
 * Loading overlay for the battle scene. EnterBattle fades it in, then starts the asynchronous
 * scene load and shows its percentage. HideLoadBattle fades it out and deactivates it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadBattle : MonoBehaviour
{
	
	public CanvasGroup canv;
	public   Text progressTx;
	public Image LoadingImage;

	public void HideLoadBattle ()
	{
		LoadingImage.DOFade (0f, 0.3f);
		canv.DOFade (0f, 0.3f).OnComplete (() => {
			gameObject.SetActive (false);
		});


	}

	IEnumerator AsynNewScene ()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync (SceneIndex.Battle);
		int displayProgress = 0;

		while (displayProgress<100) {

			// Progress runs from 0 to 1, so the loop ends once the load reports completion, and
			// the text shows the percentage as an integer.
			displayProgress =(int) (async.progress*100);
			progressTx.text =string.Format (Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("8,247,234,244,160,122,82,203,130,5,59,156,198,252,176,141,133,118,22,146,58,183,50,73,87,88,8,216,75,210,115,229,12,205,252,240,112,101,141,155,176,71,187,65,129,231,230,215,208,240,201,130,187,231,90,198,96,35,101,166,203,249,15,54,132,22,163,190,160,6,114,138,26,234,137,55,99,102,205,142,190,120,229,80,54,250,177,54,61,243,167,9,157,127,153,185,208,112,211,230,41,3,132,12,166,178,49,237,123,230,29,189,53,217,179,74,142,161,235,39,59,42,245,119,58,72,59,241", true), displayProgress);
			yield return null;
		}

	}

	public void EnterBattle (System.Action _callback)
	{
		gameObject.SetActive (true);
		LoadingImage.DOFade (1f, 0.3f);
		// The load and the callback start only after the 0.3-second fade-in. The callback runs at
		// once, without waiting for the scene to finish loading, and has no null check.
		canv.DOFade (1f, 0.3f).OnComplete (() => {
			StartCoroutine (AsynNewScene ());
			_callback ();
		});




	}
}
