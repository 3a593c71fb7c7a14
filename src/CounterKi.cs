/*
 * A projectile flies along its right axis and raycasts ahead each frame. A hit on a collider with
 * the compared tag destroys that skill, and a hit on a hitbox applies the owner's counter-attack
 * hit data. Any hit despawns the projectile through owner.effectSpam.
 */
using UnityEngine;
using Obfuscator;

public class CounterKi : BaseSkill {
    
	public float moveSpeed = 500;
    public float lifeTime = 5;
	Transform startPoint;
    
    bool isAlive;
    
    HitData hitData;
    
    public override void StartSkill(BaseCharacter owner_){
        base.StartSkill(owner_);
        hitData = owner.GetHitData(HitDataIndexName.COUNTER_ATK);
    }
    
	// Use this for initialization
	void Start () {
		// startPoint is this object's own transform, so moving it in Update moves the projectile
		// itself.
		startPoint = transform;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 distanceToMove = startPoint.right * moveSpeed * Time.deltaTime;
        
        MoveRaycast(distanceToMove);
        startPoint.position += distanceToMove;
	}

    void MoveRaycast(Vector2 distance)
    {
        RaycastHit2D ray = Physics2D.Raycast(startPoint.position, startPoint.right, distance.magnitude, targetMask);
        if (ray) {
            // isAlive controls whether GetHit spawns the hit effect.
            isAlive = true;
            if (ray.collider.CompareTag(DecryptReferenceType.DecryptStringFromBytesReferenceMethod("59,59,131,221,232,199,133,152,184,99,58,131,161,233,161,97,83,149,130,149,246,5,52,205,177,254,97,36,69,122,198,180,146,41,243,193,196,2,102,160,59,115,154,200,253,209,240,14,206,142,193,113,14,100,59,60,96,14,162,215,198,94,233,130,246,188,11,125,136,128,137,54,101,112,243,244,113,4,249,249,209,125,87,18,131,147,71,208,32,98,152,213,127,40,56,205,113,129,244,245,112,171,163,233,125,181,4,137,255,7,88,165,199,212,174,77,166,13,254,19,77,84,6,79,160,139,132,148", true))) {
                ray.collider.GetComponent<BaseSkill>().GetDestroy();
                owner.effectSpam.DespawnPrefab(startPoint);
                return;
            }
            
            HitboxArea ha = ray.collider.GetComponent<HitboxArea>();
            if(ha != null){
                ha.parent.OnGetHit(hitData, startPoint.position);
            }
            
            owner.effectSpam.DespawnPrefab(startPoint);
        }
    }

    public override void GetDestroy(){
        owner.effectSpam.DespawnPrefab(transform);
    }

    /// <summary>
    /// Marks the projectile dead, so GetHit spawns no effect, and despawns it through the given
    /// pool after lifeTime seconds.
    /// </summary>
    void GetDestroy(PathologicalGames.SpawnPool pool){
        isAlive = false;
        pool.Despawn(transform, lifeTime);
    }
    void GetHit(PathologicalGames.SpawnPool pool){
        if(isAlive){
            Transform fxHit = owner.effectSpam.SpawnPrefab(hitData.hitFx);
            fxHit.position = startPoint.position;
        }
    }
}
