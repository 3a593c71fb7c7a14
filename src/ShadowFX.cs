/*
 * Feeds a sprite's shadow material a direction derived from the current map's sun position. Init
 * caches the sun position, per-axis scale factors from the map bounds, the sprite material and the
 * parent character. Update then writes a scaled sun-to-object offset into a vector property on
 * that material every frame. Init must be called first, because until then mat is null and Update
 * does nothing.
 */
using UnityEngine;

public class ShadowFX : MonoBehaviour
{
    private Vector3 sunPosition;

    private Material mat;

    private Vector3 coefOfAdjustment;

    private BaseCharacter Character;

    public void Init()
    {
        sunPosition = SingletonMono<InGameManager>.Instance.CurrentMapInfo.SunPos.position;
        // Maps the map's width to 4 units and its height to 2, for example left 0 and right 20
        // give an x factor of 0.2. Each pair of bounds must differ.
        coefOfAdjustment = new Vector3(4f / (SingletonMono<InGameManager>.Instance.CurrentMapInfo.right - SingletonMono<InGameManager>.Instance.CurrentMapInfo.left), 2f / (SingletonMono<InGameManager>.Instance.CurrentMapInfo.sky - SingletonMono<InGameManager>.Instance.CurrentMapInfo.ground));
        mat = GetComponent<SpriteRenderer>().material;
        Character = GetComponentInParent<BaseCharacter>();
    }

    private void Update()
    {
        if (mat != null)
        {
            string name = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("93,230,106,26,207,151,137,68,118,29,162,170,205,94,58,62,117,28,165,217,21,53,177,125,207,140,140,97,83,161,188,102,94,227,139,15,104,22,242,189,87,146,122,105,198,78,240,228,21,254,169,81,146,197,49,5,117,51,124,89,180,36,115,50,142,154,58,55,160,118,85,19,154,182,176,243,110,188,238,146,168,105,228,21,227,82,37,80,39,62,248,108,47,124,79,185,57,59,21,122,117,202,24,90,217,117,200,38,76,86,95,4,85,223,116,123,28,0,185,227,82,131,126,2,188,202,200,4", true);
            float x = (sunPosition.x - transform.position.x) * coefOfAdjustment.x;
            float facingRight;
            // The x direction is mirrored when the character turns, so that the shadow flips with
            // the sprite.
            if (Character.isFacingRight)
            {
                facingRight = -1f;
            }
            else
            {
                facingRight = 1f;
            }
            // Example: with the sun at (10,8), the object at the origin, factors (0.2,0.25) and
            // the character facing right, the vector is (-2,-2).
            mat.SetVector(name, new Vector2(x * facingRight, -(sunPosition.y - transform.position.y) * coefOfAdjustment.y));
        }
    }
}
