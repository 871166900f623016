/*
 * Plays the opening camera move that leads from the title screen into the lobby. InitGameState
 * starts the title tweens and then launches the CameraPhase coroutine. After half a second, the
 * coroutine glides the main camera each frame toward a fixed point behind and above the player.
 * After CameMoveValue seconds it enters the lobby state, hides the titles, shows the controller
 * UI, caches the HP/MP background tweens, refreshes the EXP bar and stage name, and may run a
 * tutorial step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InitCameraPhase : MonoBehaviour
{   
    float ChangeHeight = 3f;
    
    /// <summary>
    /// CameraPhase sets this to the player's position raised by ChangeHeight.
    /// </summary>
    Vector3 LobbyInitPos = Vector3.zero;
    
    public TweenScale   TopTitle;
    public TweenScale   BottomTitle;
    /// <summary>
    /// Serves as both the Slerp speed factor and the glide duration in seconds; with 2.3 the camera
    /// moves about deltaTime*2.3 of the remaining way each frame and stops after 2.3 s.
    /// </summary>
    public float        CameMoveValue = 2.3f;
    
    public void InitGameState()
    {
        UnityEngine.Advertisements.Advertisement.Initialize( "YOUR_UNITY_ADS_GAME_ID", false );
        UIManager.Instance.BGCollider.enabled = false;
        TopTitle.enabled = true;
        BottomTitle.enabled = true;
        TopTitle.GetComponent<TweenPosition>().enabled = true;
        BottomTitle.GetComponent<TweenPosition>().enabled = true;
        // The coroutine runs across frames, so this method returns before the camera starts
        // moving.
        StartCoroutine(CameraPhase());
    }
    
    IEnumerator CameraPhase()
    {
        yield return new WaitForSeconds( 0.5f );

        TargetFollowCamera TfCamera = Camera.main.GetComponent<TargetFollowCamera>();
        
        // The player's position is captured once, so the glide target stays fixed even if the
        // player moves; only LookAt follows the live transform.
        Vector3 MovePos = GameManager.Instance.playerActor.transform.position;
        LobbyInitPos = new Vector3( MovePos.x, MovePos.y + ChangeHeight, MovePos.z );
        
        float MoveTime = Time.time;
        PlayerActor _PlayerActor = GameManager.Instance.playerActor;
    
        while( true )
        {
            // Only x is kept from this constructor: z and y are overwritten on the next two lines
            // with the camera's zone distance and height.
            Vector3 CameraForward = new Vector3( MovePos.x, 0, -MovePos.z );        
            CameraForward.z = MovePos.z - TfCamera.MoveZoneDistance;
            CameraForward.y = TfCamera.MoveZoneHeight;
            
            // This eases out instead of moving at constant speed; at 60 fps t is about 0.038, so
            // each frame covers roughly 3.8% of the remaining gap.
            TfCamera.transform.position = Vector3.Slerp(TfCamera.transform.position, CameraForward, Time.deltaTime * CameMoveValue);

            TfCamera.target = _PlayerActor.transform;
            TfCamera.transform.LookAt(TfCamera.target);
            
            // MoveTime is taken after the 0.5 s wait, so the glide itself lasts CameMoveValue
            // seconds whether or not the camera has fully arrived.
            if( CameMoveValue <= Time.time - MoveTime )
            {
                GameManager.Instance.eGameState = Gloval.E_GAME_STATE.LOBBY;
                TopTitle.gameObject.SetActive( false );
                BottomTitle.gameObject.SetActive( false );
                UIManager.Instance.Controller.SetActive( true );
                UIManager.Instance.Controller.GetComponent<UIControl>().UIControlActive( true );
                
                // The lookup runs only while the field is unset, so later runs reuse the cached
                // tween; it is disabled right after being found.
                if( null == _PlayerActor.TweenAlphaHPBG )
                {
                    _PlayerActor.TweenAlphaHPBG = UIManager.Instance.Controller.transform.FindChild("Wealth").FindChild("Gauge").FindChild("HP").FindChild("BG").FindChild("BG").GetComponent<TweenAlpha>();
                    _PlayerActor.TweenAlphaHPBG.enabled = false;
                }

                if( null == _PlayerActor.TweenalplaMPBG )
                {
                    _PlayerActor.TweenalplaMPBG = UIManager.Instance.Controller.transform.FindChild("Wealth").FindChild("Gauge").FindChild("MP").FindChild("BG").FindChild("BG").GetComponent<TweenAlpha>();
                    _PlayerActor.TweenalplaMPBG.enabled = false;
                }

                // The float casts prevent integer division; for example, 30 / 120 gives 0.25
                // instead of 0.
                UIManager.Instance.EXP.fillAmount = (float)_PlayerActor.Profile.CurExp / (float)_PlayerActor.Profile.MaxExp;
                UIManager.Instance.StageName.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                UIManager.Instance.StageName.gameObject.GetComponent<TweenAlpha>().Play();

                // At step 4001 the tutorial object is shown and the diary scene counter is reset
                // before the step runs; other values below 4022 only run the step, and 4022 or
                // above skips tutorials.
                if( 4001 == _PlayerActor.Profile.tutorial )
                {
                    UIManager.Instance.Tutorial.gameObject.SetActive(true);
                    UIManager.Instance.DiaryPanel.CurrentDiaryScenePrefabCount = 0;
                    UIManager.Instance.Tutorial.TutorialStep(_PlayerActor.Profile.tutorial);
                }
                else if( 4022 > _PlayerActor.Profile.tutorial )
                {
                    UIManager.Instance.Tutorial.TutorialStep(_PlayerActor.Profile.tutorial);
                }

                // The lobby setup runs once, and then the coroutine ends.
                yield break;
            }
            
            yield return null;
        }
    }
}
