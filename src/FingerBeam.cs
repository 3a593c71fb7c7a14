/*
 * A beam built from start, middle and end sprites grows from the start point each frame and hits
 * each fighter's hitbox once per cast. When its ray meets the other fighter's beam, the two lock
 * into a contest: growth stops and pushes shift width from one beam to the other. A beam pushed
 * back to its starting length reloads both fighters' states. Sprite widths are read on the first
 * StartSkill and reused afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class FingerBeam : BaseSkill {
    int xFlip = 1;
    
	public float moveSpeed = 1, height;
    public Transform startPoint, midPoint, endPoint;
    
	float widthStart, widthMid, widthEnd;
	Material material;
	float width = 0;
    
    BoxCollider2D col;
    PathologicalGames.SpawnPool pool;
    
    /// <summary>
    /// Instance IDs of fighters already hit during this cast, so the beam damages each one only
    /// once.
    /// </summary>
    List<int> hitedPerson;
    FingerBeam oppenentSkill;
    
    public override void StartSkill(BaseCharacter _owner){
        base.StartSkill(_owner);
        // Only the first cast caches the sprite widths, material and collider; later casts just
        // clear the hit list.
        if(hitedPerson == null){
            hitedPerson = new List<int>();
		    material = midPoint.GetComponent<SpriteRenderer>().material;
			widthStart = startPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x;
			widthMid = midPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x;
			widthEnd = endPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x;
            col = GetComponent<BoxCollider2D>();
		}else{
            hitedPerson.Clear();
		}
        oppenentSkill = null;
        
        FirstInit();
    }
    void GetDestroy(PathologicalGames.SpawnPool pool){
		this.pool = pool;
    }

    void AnimRun () {
        Vector3 distance = startPoint.right*xFlip;
        // Width grows by moveSpeed units per second with no upper limit, until the beam meets the
        // other fighter's; in their contest only the pushes move it.
        if(oppenentSkill == null){
            width = width + moveSpeed * Time.deltaTime;
        }
        endPoint.position = startPoint.position + distance * width;
        Vector2 colSize = col.size;
        colSize.x = width ;
        col.size = colSize;
        colSize.y = 0;
        // Using half the width as the offset makes the collider span from the start point to the
        // tip instead of centring on it. A width of 12 gives an offset of (6, 0).
        colSize.x /= 2;
        col.offset = colSize;
        Vector3 newScale = midPoint.localScale;
		// The middle sprite stretches to fill what the end pieces leave. With widthStart 2,
		// widthMid 4, widthEnd 2 and width 12, the scale is (12-2-2)/4 = 2.
		newScale.x = (width - widthStart - widthEnd) / widthMid;
		midPoint.localScale = newScale;
		material.mainTextureScale = new Vector2(newScale.x, 1);
	}

    void AnimGetHit(){
        if(oppenentSkill != null){
            return;
        }
        // The ray spans the beam length that AnimRun has just set in this Update.
        foreach(RaycastHit2D ray in Physics2D.RaycastAll(startPoint.position, startPoint.right*xFlip, width, targetMask)){
            if(ray.collider == col){
                continue;
            }
            // Beams carry the skill tag. Meeting the other fighter's starts the contest, once for
            // both beams.
            FingerBeam skill = ray.collider.GetComponent<FingerBeam>();
            if(ray.collider.CompareTag(gameObject.tag) && skill != null){
                oppenentSkill = skill;
                skill.oppenentSkill = this;
                owner.currentState.ReloadState(new SuperSkillReloadParam { isHitSuperSkill = true });
                owner._oppenent.currentState.ReloadState(new SuperSkillReloadParam { isHitSuperSkill = true });
                return;
            }
            HitboxArea ha = ray.collider.GetComponent<HitboxArea>();
            if(ha != null && !hitedPerson.Contains(ha.parent.GetInstanceID())){
                hitedPerson.Add(ha.parent.GetInstanceID());
                ha.parent.OnGetHit(owner.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE_HARD), ray.point);
            }
        }
    }

    /// <summary>
    /// Valid only during a contest, because it calls the linked beam: whatever width this beam
    /// gains, the other beam loses.
    /// </summary>
    public override void OwnerPushSpeed(float speed){
        width += speed;
        oppenentSkill.OppenentPushSpeed(speed);
    }

    public override void OppenentPushSpeed(float speed){
        width -= speed;
        // Pushed back to its starting width, this beam loses the contest.
        if(width <= widthStart + widthMid + widthEnd){
            owner.currentState.ReloadState(new SuperSkillReloadParam { isLosehitFight = true });
            owner._oppenent.currentState.ReloadState(new SuperSkillReloadParam { isEndSkill = true });
        }
    }
    
    void OnDrawGizmos(){
    }
	
	// Update is called once per frame
	void Update () {
        AnimRun();
        AnimGetHit();
	}

    void FirstInit(){
        // Facing comes from the sign of the x scale. The beam starts at the sum of the three
        // sprite widths, the same length OppenentPushSpeed treats as a loss.
        xFlip = transform.localScale.x > 0 ? 1 : -1;
        width = widthStart + widthMid + widthEnd;
        Vector3 distance = startPoint.right * xFlip;
        endPoint.position = startPoint.position + distance * width;
        Vector2 colSize = col.size;
        colSize.x = width ;
        col.size = colSize;
        colSize.y = 0;
        colSize.x /= 2;
        col.offset = colSize;
        Vector3 newScale = midPoint.localScale;
		newScale.x = 1;
		midPoint.localScale = newScale;
	}
}
