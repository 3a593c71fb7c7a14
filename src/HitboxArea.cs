using UnityEngine;

/// <summary>
/// The box where a fighter can be hit; its collider is on the fighter's layer.
/// </summary>
public class HitboxArea : MonoBehaviour
{
    public BaseCharacter parent;
}
