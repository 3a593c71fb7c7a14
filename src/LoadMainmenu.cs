/*
 * Loading overlay for any scene given by build index. ShowBackground fades it in, then loads the
 * scene asynchronously while updating a percentage text. HideBackground fades it out and
 * deactivates it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadMainMenu : MonoBehaviour
{
	
	public CanvasGroup canv;
	public   Text progressTx;
	public Image LoadingImage;

	public void HideBackground ()
	{
		LoadingImage.DOFade (0f, 0.3f);
		// Deactivation waits for the canvas fade, so the overlay is hidden only once it is fully
		// transparent.
		canv.DOFade (0f, 0.3f).OnComplete (() => {
			gameObject.SetActive (false);
		});


	}


	/// <summary>
	/// Polls once per frame. The shown value is progress times 100, truncated, so a progress of 0.9
	/// shows as 90.
	/// </summary>
	IEnumerator LoadAsyncNewScene(int _index)
	{
		AsyncOperation async = SceneManager.LoadSceneAsync (_index);
		int displayProgress = 0;

		while (displayProgress<100) {

			displayProgress =(int) (async.progress*100);
			progressTx.text =string.Format(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("97,230,103,197,174,106,166,195,25,41,35,211,135,23,120,147,120,179,175,46,185,52,167,190,119,91,78,21,11,97,73,169,75,75,162,76,63,7,176,22,232,247,10,51,232,94,13,128,76,118,251,163,223,204,58,38,30,190,41,15,150,34,71,8,109,225,227,62,159,249,99,172,208,6,46,31,103,130,49,101,8,89,2,196,164,204,230,222,119,135,151,59,88,165,212,82,236,32,232,211,80,215,39,249,255,123,146,145,121,245,215,47,117,5,70,125,166,10,1,29,133,38,242,55,225,166,111,74", true), displayProgress); 
			yield return null;
		}

	}

	public void ShowBackground (int _insceneIndex)
	{
		gameObject.SetActive (true);
		LoadingImage.DOFade (1f, 0.3f);
		canv.DOFade (1f, 0.3f).OnComplete (() => {
			StartCoroutine (LoadAsyncNewScene (_insceneIndex));
		});
	}
}
