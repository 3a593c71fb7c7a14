/*
 * Scrolls a texture horizontally on the sprite's material every frame, like Parallax, but sets the
 * offset on the texture property named by the string passed to SetTextureOffset.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;

	public float scrollSpeed = 0.5f;

	private void Start()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	private void Update()
	{
		// The offset comes from elapsed time, so changing scrollSpeed makes the texture jump: at
		// time 10, raising it from 0.5 to 1 moves x from 5 to 10 at once.
		float x = Time.time * scrollSpeed;
		spriteRenderer.material.SetTextureOffset(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("161,44,86,151,41,191,60,136,89,155,255,225,110,213,207,116,121,59,3,147,24,190,213,226,98,204,79,170,191,104,55,150,188,8,6,9,164,49,26,236,246,80,207,131,130,81,170,172,240,136,230,235,234,196,136,16,9,106,33,33,215,125,111,40,20,218,32,78,42,217,25,207,95,150,199,23,59,179,139,61,195,248,165,70,37,190,1,30,243,18,64,29,43,70,27,199,236,241,10,153,131,96,225,159,87,36,196,244,142,229,43,38,45,199,15,87,8,90,70,162,159,211,225,23,7,77,41,148", true), new Vector2(x, 0f));
	}
}
