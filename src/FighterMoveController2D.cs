using UnityEngine;

/// <summary>
/// Moves a fighter inside the map's edges. An attack lunge (moveATK) also lands the attack, once,
/// when it reaches the opponent's hitbox.
/// </summary>
public class FighterMoveController2D : MonoBehaviour
{
    /// <summary>
    /// How far ahead of the fighter a lunge reaches the opponent's hitbox.
    /// </summary>
    public float atkReach = 20f;
    /// <summary>
    /// How far from the opponent a teleport lands.
    /// </summary>
    public float dashDistance = 40f;
    public Vector2 velocity;
    public bool hitWall;
    public bool hitSky;
    private bool isLanded;
    private BasicState atkState;
    private int atkFrame;
    private bool isAtkLanded;

    public bool isGrounded
    {
        get { return transform.position.y <= SingletonMono<InGameManager>.Instance.CurrentMapInfo.ground; }
    }

    /// <summary>
    /// True once after the move that lands: most states read it right after moving, a hard hit
    /// before its next move.
    /// </summary>
    public bool becameGroundedThisFrame
    {
        get
        {
            bool landed = isLanded;
            isLanded = false;
            return landed;
        }
    }

    public void move(Vector2 deltaMovement)
    {
        MapInfo map = SingletonMono<InGameManager>.Instance.CurrentMapInfo;
        bool wasGrounded = isGrounded;
        Vector3 start = transform.position;
        Vector3 target = start + new Vector3(deltaMovement.x, deltaMovement.y);
        hitWall = target.x < map.left || target.x > map.right;
        hitSky = target.y > map.sky;
        target.x = Mathf.Clamp(target.x, map.left, map.right);
        target.y = Mathf.Clamp(target.y, map.ground, map.sky);
        transform.position = target;
        // The edges cut the speed, so a fighter pressed against one does not build up speed.
        velocity = Time.deltaTime > 0f ? (Vector2)((target - start) / Time.deltaTime) : Vector2.zero;
        isLanded = !wasGrounded && isGrounded;
    }

    /// <summary>
    /// A new attack starts when the fighter's state changes or a frame passes without a lunge.
    /// Combo hits, the super move's push and the teleport's strike, a hard hit, land this way.
    /// </summary>
    public void moveATK(Vector2 deltaMovement)
    {
        move(deltaMovement);
        BaseCharacter fighter = GetComponent<BaseCharacter>();
        if (fighter.currentState != atkState || atkFrame < Time.frameCount - 1)
        {
            atkState = fighter.currentState;
            isAtkLanded = false;
        }
        atkFrame = Time.frameCount;
        if (isAtkLanded || (fighter.stateID != StateID.AtkComboStateID && fighter.stateID != StateID.SuperMoveStateID && fighter.stateID != StateID.DashStateID))
        {
            return;
        }

        RaycastHit2D ray = Physics2D.Raycast(transform.position, deltaMovement, atkReach, fighter.opMask);
        if (!ray || ray.collider.GetComponent<HitboxArea>() == null)
        {
            return;
        }
        isAtkLanded = true;
        fighter.hitIndex = fighter.stateID == StateID.AtkComboStateID ? HitDataIndexName.ATK_COMBO : HitDataIndexName.SUPER_ATK_PUSH;
        fighter.hitOpponent(ray.point);
    }

    /// <summary>
    /// The offset from the opponent where a teleport lands: behind it, or in front of it when
    /// behind is outside the map.
    /// </summary>
    public Vector2 CalDashPosition(Vector3 opPosition)
    {
        MapInfo map = SingletonMono<InGameManager>.Instance.CurrentMapInfo;
        float side = transform.position.x < opPosition.x ? 1f : -1f;
        float x = opPosition.x + side * dashDistance;
        if (x < map.left || x > map.right)
        {
            side = -side;
        }
        return new Vector2(side * dashDistance, 0f);
    }
}
