/*
 * Scrolls the sprite material's texture horizontally at speed units per second, computing the
 * offset from total elapsed time rather than adding to it.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    public float speed = 0.5f;

    private Vector2 savedOffset = new Vector2(0f, 0f);

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        savedOffset.x = Time.time * speed;
        spriteRenderer.material.mainTextureOffset = savedOffset;
    }
}
