/*
 * Base for fighter skills: StartSkill records the owner and builds targetMask from the skill's own
 * layer plus the owner's opMask, and the other virtual methods do nothing here.
 */
using UnityEngine;

public class BaseSkill : MonoBehaviour
{
    public LayerMask targetMask;
    
    protected BaseCharacter owner;
    
    public virtual void StartSkill(BaseCharacter owner_){
        owner = owner_;
        targetMask = 1 << gameObject.layer;
        targetMask |= owner.opMask;
    }
    
    public virtual void OwnerPushSpeed(float speed){
    }
    
    public virtual bool CanHitOppenent(){
        return false;
    }
    
    public virtual void OppenentPushSpeed(float speed){
    }
    
    public virtual void GetDestroy(){
    }

}
