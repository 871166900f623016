/*
 * Shared base for enemy AI components. It holds a state enum, public fields that a concrete enemy
 * and other scripts read or set, and abstract hooks for starting the AI, dying, switching state
 * and running timed status effects. It also has one helper that maps a projectile index to a
 * spread offset.
 */
#region
using UnityEngine;
using System.Collections;
#endregion

public abstract class FSMState: MonoBehaviour
{
    /// <summary>
    /// E_NONE is 0, so a state field that was never assigned starts here; only the values a
    /// ChangeState implementation handles actually run anything.
    /// </summary>
    public enum E_FSMState
    {
        E_NONE = 0,

        E_IDLE,
        E_MOVE,
        E_ATTACK_IDLE,
        E_ATTACKING,
        E_CONDITION,

        E_REVIVAL,
        E_SEARCH,
        E_DEATHING,
        E_ENEMY_DASH,
        _MAX
    }   

    public bool isStartAi = false;
    [HideInInspector]
    public PlayerActor TargetPlayer;

    [HideInInspector]
    public float AttackDelay = 0f;
    [HideInInspector]
    public float CondtionDurationTime = 0f;

    [HideInInspector]
    public bool bFirstAttack;

    [HideInInspector]
    public int AttackComboCount;

    [HideInInspector]
    public AnimationClip CurrentATKAnimation;

    public E_FSMState state;

    /// <summary>
    /// The boss ChangeState stores the state being left here before switching.
    /// </summary>
    [HideInInspector]
    protected E_FSMState prevState;

    public abstract void StartAi();

    public abstract void DieImmediatly();
    public abstract void ChangeState(E_FSMState stateWill);

    public abstract IEnumerator OnStiffCondition(float DurationTime);
    public abstract IEnumerator OnPushCondition(float DurationTime, Vector3 Force);
    public abstract IEnumerator OnPullCondition(float DurationTime, Vector3 Force);
    public abstract IEnumerator OnSlowCondition(float DurationTime);

    public abstract IEnumerator OnPoision(float Damage);

    /// <summary>
    /// Maps a 0-based projectile index to an offset that alternates sides in steps of 20: 0→0,
    /// 1→20, 2→-20, 3→40, 4→-40, 5→60, 6→-60. Any other index, including negatives and 7 or more,
    /// falls through the switch and returns 0.
    /// </summary>
    public float DirectionMultyEuler(int _idx)
    {
        float _result = 0f;
        _idx += 1;

        switch(_idx)
        {
            case 1:
            _result = 0;
            break;
            
            case 2:
            _result = 20;
            break;
            
            case 3:
            _result = -20;
            break;
            
            case 4:
            _result = 40;
            break;
            
            case 5:
            _result = -40;
            break;
            
            case 6:
            _result = 60;
            break;
            
            case 7:
            _result = -60;
            break;
        }
        return _result;
    }
}
