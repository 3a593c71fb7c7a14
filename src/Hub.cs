/*
 * Drives a character HUD with an avatar image, a filled HP bar with a trailing delayed-HP bar, and
 * a ki text. SetHp restarts a countdown that Update runs down, and once it expires the delayed bar
 * drains toward the current HP each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hub : MonoBehaviour
{

	public Image IMG_AVATAR;
	public Image IMG_HP;
	public Image IMG_DELAYHP;
	public Text TXT_KI;
	/// <summary>
	/// Seconds the delayed bar holds its value after each HP change before it starts to drain.
	/// </summary>
	const float delayTimer = 0.8f;
	float timerDelay;

	public void SetHp (float hp_)
	{
		// Snap the trailing bar to the current HP when HP rose above it or the previous hold had
		// expired, so it never trails below the real HP.
		if (IMG_HP.fillAmount > IMG_DELAYHP.fillAmount || timerDelay < 0f)
			IMG_DELAYHP.fillAmount = IMG_HP.fillAmount;

		timerDelay = delayTimer;
		IMG_HP.fillAmount = hp_;
	}

	public void SetKi (float ki_)
	{
		TXT_KI.text = string.Format(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("105,188,211,1,165,163,107,238,182,0,48,202,70,88,236,143,63,116,210,243,234,96,197,207,163,218,84,119,208,239,192,144,64,22,128,48,110,56,75,94,96,119,246,144,232,82,187,54,32,79,232,95,45,163,66,32,29,119,177,87,70,209,57,5,191,109,31,56,71,191,86,175,196,82,187,131,206,212,243,2,11,133,6,59,174,127,239,248,155,135,211,29,226,7,29,148,206,104,17,124,136,164,128,248,180,95,5,28,32,58,38,59,74,50,211,23,147,236,189,12,235,94,184,252,101,148,121,164", true), (int)ki_);
	}

	public void SetAvatar (Sprite spr)
	{
		IMG_AVATAR.sprite = spr;
	}

	void Update ()
	{
		timerDelay -= Time.deltaTime;

		if (timerDelay < 0f)
			IMG_DELAYHP.fillAmount = Mathf.Max (IMG_HP.fillAmount, IMG_DELAYHP.fillAmount - 0.001f);

	}


	public void SetAvatar (string image)
	{
		IMG_AVATAR.sprite = Resources.Load<Sprite> (string.Format (Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("7,114,44,87,144,120,144,124,64,225,98,177,46,46,212,241,185,19,202,40,107,223,31,247,150,193,152,34,113,243,112,90,101,182,51,221,169,94,98,214,121,11,224,120,137,197,238,114,191,32,91,21,77,167,60,70,184,75,90,170,204,175,108,188,30,143,107,65,21,84,69,161,211,136,190,30,64,30,218,171,2,69,78,254,32,37,204,245,254,254,172,202,38,218,27,126,213,254,2,216,40,66,135,18,57,50,148,34,189,199,145,130,140,198,152,119,12,95,166,199,135,23,69,180,119,5,177,50", true), image));
	}
}
