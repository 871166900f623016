/*
 * Moves and turns the player actor from direction vectors that arrive as messages (MovePosition
 * for movement, RotationAxis for aiming and attacking). The movement and attack flags are static,
 * so the Controller script can clear them when a stick is released, and ReSet can clear them
 * between rounds. Update then steps the actor every frame while bMove is set. In the editor,
 * keyboard keys call the same two methods, and EditorMove takes the place of the device movement
 * path.
 */
using UnityEngine;

public class TargetMovement : MonoBehaviour {

    public PlayerActor playerActor;

    Transform tranController;
    
    Vector3 IniPosition;
    /// <summary>
    /// Set by MovePosition and cleared on key release or when the MoveControl stick is let go;
    /// Update moves the actor only while this is true.
    /// </summary>
    public static bool bMove = false;
    public static bool bRotate = false;
    public static bool bAttacking = false;
    
    Vector3 MovePos;
    
    public float AttackControlDelay = 0.5f;
    /// <summary>
    /// Time the attack stick was released; 0 means no release is pending. Once AttackControlDelay
    /// seconds have passed, IsChangeDirection is cleared so facing follows movement again.
    /// </summary>
    public static float AttackContorolTouchUpTime = 0f;
    public static bool IsChangeDirection = false;

    public static bool MeleeDirection = false;
    public static Vector3 MeleeOriginPos = Vector3.zero;
    Vector3 TargetInitPos;

    void Start()
    {
    }

    /// <summary>
    /// Update reads only x and y of MovePos, mapping x to world x and y to world z.
    /// </summary>
    public void MovePosition(Vector2 pos)
    {
        bMove = true;
        MovePos = new Vector3(pos.x, pos.y, IniPosition.z);
    }

    /// <summary>
    /// Sets the flags before any early return, so a melee actor with MeleeDirection set still
    /// counts as aiming but keeps its current facing.
    /// </summary>
    public void RotationAxis(Vector2 rotate)
    {
        bRotate = true;
        IsChangeDirection = true;
        
        if (playerActor.ESkillStyle == Gloval.E_SKILL_STYLE.STYLE_MELEE)
            if (MeleeDirection)
                return;
       
        // With rotate (0.7, 0.7), TargetInitPos.z = 0 and position y = 0, this is (0.7, 0, 0.7),
        // which normalizes to about (0.707, 0, 0.707).
        Vector3 MouseDIr = new Vector3(rotate.x, transform.position.y, rotate.y - TargetInitPos.z);


        if (playerActor.ESkillStyle != Gloval.E_SKILL_STYLE.STYLE_MELEE)
        {
            playerActor.SkillMovePos = MouseDIr.normalized;
            transform.forward = MouseDIr.normalized;
        }
            
        else if (!MeleeDirection)
        {
            playerActor.SkillMovePos = MouseDIr.normalized;
            transform.forward = MouseDIr.normalized;
        }

        // The attack state is entered once per hold. If mana is short, bAttacking stays false, so
        // the next RotationAxis call checks mana again.
        if (bAttacking == false)
        {
            // 마나 소모 가능한지 체크. 마나 체크
            if (playerActor.CurrentManaPoint < playerActor.Hstatsdto.SkillCost)
                return;

            bAttacking = true;
            playerActor.StateFSM.ChangeState(FSMState.E_FSMState.E_ATTACKING);
        }
        
    }

    /// <summary>
    /// Clears the aiming and attack flags but leaves bMove untouched. A laser actor also has its
    /// fire effect hidden.
    /// </summary>
    public static void ReSet()
    {
        bRotate = false;
        bAttacking = false;
        IsChangeDirection = false;
        MeleeDirection = false;
        AttackContorolTouchUpTime = 0f;

        if (InGameManager.Instance.playerActor.ESkillStyle == Gloval.E_SKILL_STYLE.STYLE_LAZER)
            InGameManager.Instance.playerActor.skillProperty.FireEffect.SetActive(false);
        
    }

    void Update()
    {
        
        // Editor-only path: keyboard keys stand in for the virtual sticks, and Enter on the title
        // screen starts the game state.
        if (Application.isEditor)
        {
            if (GameManager.Instance.eGameState == Gloval.E_GAME_STATE.TITLE)
            {
                if (Input.GetKeyDown(KeyCode.KeypadEnter))
                {
                    UIManager.Instance.BGCollider.GetComponent<InitCameraPhase>().InitGameState();
                }
            }

            if (playerActor.IsDead || GameManager.Instance.eGameState == Gloval.E_GAME_STATE.TITLE)
                return;

            #region super temp move....
            if (Input.GetKeyDown(KeyCode.W))
                MovePosition(new Vector2(0f, 1f));
            if (Input.GetKeyDown(KeyCode.A))
                MovePosition(new Vector2(-0.8f, -0.1f));
            if (Input.GetKeyDown(KeyCode.D))
                MovePosition(new Vector2(1f, 0f));
            if (Input.GetKeyDown(KeyCode.S))
                MovePosition(new Vector2(0f, -1f));
            if (Input.GetKeyDown(KeyCode.Q))
                MovePosition(new Vector2(-0.7f, 0.7f));
            if (Input.GetKeyDown(KeyCode.Z))
                MovePosition(new Vector2(-0.7f, -0.7f));
            if (Input.GetKeyDown(KeyCode.E))
                MovePosition(new Vector2(0.8f, 0.6f));
            if (Input.GetKeyDown(KeyCode.C))
                MovePosition(new Vector2(0.7f, -0.7f));


            // Runs every frame, after this frame's key presses have set bMove and before key
            // releases clear it.
            EditorMove();
            if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.S) ||
                Input.GetKeyUp(KeyCode.Q) || Input.GetKeyUp(KeyCode.Z) || Input.GetKeyUp(KeyCode.E) || Input.GetKeyUp(KeyCode.C))
            {
                bMove = false;

                if (playerActor.anim.IsPlaying(playerActor.RunAnimation.name))
                    playerActor.anim.CrossFade(playerActor.IdleAnimation.name);
            }

            if (Input.GetKeyDown(KeyCode.J))
                RotationAxis(new Vector2(1f, -0.1f));
            if (Input.GetKeyDown(KeyCode.U))
                RotationAxis(new Vector2(0.7f, 0.7f));
            if (Input.GetKeyDown(KeyCode.M))
                RotationAxis(new Vector2(0.7f, -0.7f));
            if (Input.GetKeyDown(KeyCode.N))
                RotationAxis(new Vector2(0f, -1f));
            if (Input.GetKeyDown(KeyCode.Y))
                RotationAxis(new Vector2(0f, 0.9f));
            if (Input.GetKeyDown(KeyCode.T))
                RotationAxis(new Vector2(-0.6f, 0.8f));
            if (Input.GetKeyDown(KeyCode.G))
                RotationAxis(new Vector2(-1f, 0f));
            if (Input.GetKeyDown(KeyCode.B))
                RotationAxis(new Vector2(-0.8f, -0.6f));

            if (Input.GetKeyUp(KeyCode.Y) || Input.GetKeyUp(KeyCode.U) || Input.GetKeyUp(KeyCode.J) || Input.GetKeyUp(KeyCode.M) ||
                Input.GetKeyUp(KeyCode.N) || Input.GetKeyUp(KeyCode.B) || Input.GetKeyUp(KeyCode.G) || Input.GetKeyUp(KeyCode.T))
            {
                bRotate = false;
                bAttacking = false;
            }
            #endregion
        }
        else if (!playerActor.IsDead)
        {
            if (bMove == false)
                return;

            if (playerActor.IsDead)
                return;

           

            // Steps toward a point offset by MovePos on the y = 0 plane, which also snaps y to 0.
            // With MovePos (1, 0), MoveSpeed 5 and deltaTime 0.02, the actor moves 0.1 along x.
            transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0f, transform.position.z), new Vector3(transform.position.x + MovePos.x, 0f, transform.position.z + MovePos.y), Time.deltaTime * playerActor.Hstatsdto.MoveSpeed);

            
            // The actor faces its movement direction only while the attack stick is not held.
            if (bRotate == false)
            {
                if (playerActor.IsDead)
                    return;

                if (playerActor.ESkillStyle != Gloval.E_SKILL_STYLE.STYLE_MELEE)
                {
                    // If the attack stick was released at 10.0 with a delay of 0.5, the flags
                    // clear at 10.5 or later. Facing follows movement from the next frame, because
                    // the else branch is skipped on the frame that clears them.
                    if (AttackContorolTouchUpTime != 0f && Time.time - AttackContorolTouchUpTime >= AttackControlDelay)
                    {
                            IsChangeDirection = false;
                            AttackContorolTouchUpTime = 0f;
                    }
                    else if (IsChangeDirection == false)
                        transform.forward = (new Vector3(transform.position.x + MovePos.x, 0f, transform.position.z + MovePos.y) - new Vector3(transform.position.x, 0f, transform.position.z)).normalized;
                }
                else
                {


                    // A melee actor does not turn while its skill animation is playing.
                    if (playerActor.ESkillStyle == Gloval.E_SKILL_STYLE.STYLE_MELEE)
                        if (null != playerActor.SkillAnimation)
                            if (playerActor.anim.IsPlaying(playerActor.SkillAnimation.name))
                                return;

                    transform.forward = (new Vector3(transform.position.x + MovePos.x, 0f, transform.position.z + MovePos.y) - new Vector3(transform.position.x, 0f, transform.position.z)).normalized;
                }
                
                if (!playerActor.anim.IsPlaying(playerActor.RunAnimation.name))
                {
                    // The run animation starts only from the NONE or IDLE state, so it does not
                    // override other states such as attacking.
                    if ((playerActor.StateFSM.state == FSMState.E_FSMState.E_NONE) ||
                        (playerActor.StateFSM.state == FSMState.E_FSMState.E_IDLE))
                        playerActor.anim.CrossFade(playerActor.RunAnimation.name);
                }
            }
            
       }
        
    }

    /// <summary>
    /// Editor counterpart of the device movement path. Unlike Update, it forces the FSM state to
    /// NONE before starting the run animation and skips the melee skill-animation check.
    /// </summary>
    void EditorMove()
    {
        if (bMove)
        {
            transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0f, transform.position.z), new Vector3(transform.position.x + MovePos.x, 0f, transform.position.z + MovePos.y), Time.deltaTime * playerActor.Hstatsdto.MoveSpeed);

            if (bRotate == false)
            {
                if (playerActor.IsDead)
                    return;

                if (AttackContorolTouchUpTime != 0f && Time.time - AttackContorolTouchUpTime >= AttackControlDelay)
                {
                    IsChangeDirection = false;
                    AttackContorolTouchUpTime = 0f;
                }
                else if (IsChangeDirection == false)
                    transform.forward = (new Vector3(transform.position.x + MovePos.x, 0f, transform.position.z + MovePos.y) - new Vector3(transform.position.x, 0f, transform.position.z)).normalized;
                
                if (!playerActor.anim.IsPlaying(playerActor.RunAnimation.name))
                {
                    playerActor.StateFSM.state = FSMState.E_FSMState.E_NONE;
                    playerActor.anim.CrossFade(playerActor.RunAnimation.name);
                }
            }
        }
    }
}
