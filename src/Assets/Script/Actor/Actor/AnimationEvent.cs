/*
 * Relays animation events from the model to the actor above it. Effect and weapon-collider events
 * become upward messages, and MeleeSkillMove runs the state FSM's MeleeSkillMove coroutine with
 * this component's duration and speed.
 */
using UnityEngine;

//모델의 장비 위치, 애니메이션 이벤트를 액터(부모)에 전달
public class AnimationEvent : MonoBehaviour
{
    public Transform EquipFace;
    public Transform EquipArmor;
    public Transform[] EquipTrans;

    public float MeleeMoveDuration = 0.3f;
    public float MeleeMoveSpeed = 10.0f;

    void SendToActor(string function)
    {
        // Starting at the parent keeps the message off this object, whose own same-named methods
        // would otherwise receive it and send it again endlessly.
        transform.parent.gameObject.SendMessageUpwards(function, null, SendMessageOptions.DontRequireReceiver);
    }

    public void CreateProjectileEffect() { SendToActor("CreateProjectileEffect"); }
    public void CreateMeleeSkillEffect() { SendToActor("CreateMeleeSkillEffect"); }
    public void CreateWeaponEffect() { SendToActor("CreateWeaponEffect"); }
    public void ActiveWeaponCollider() { SendToActor("ActiveWeaponCollider"); }
    public void DeActiveWeaponCollider() { SendToActor("DeActiveWeaponCollider"); }

    public void MeleeSkillMove()
    {
        PlayerStateFSMGeneral stateFSM = GetComponentInParent<PlayerStateFSMGeneral>();
        TargetMovement.MeleeDirection = true;
        stateFSM.StartCoroutine(stateFSM.MeleeSkillMove(MeleeMoveDuration, MeleeMoveSpeed));
    }
}
