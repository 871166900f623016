/*
 * Moves a dropped item toward the player's transform along a horizontal plane at height 0.3.
 * During battle it moves only while the player is within the player's MagnetPoint range. Outside
 * battle it starts moving once two seconds have passed since Start. ReceiveMagnet passes the item
 * to the player's PlayerActor.GetDropValue and clears Target, which stops all further movement in
 * Update.
 */
using UnityEngine;

public class DropItemProperty : MonoBehaviour
{
    public int DropItemType;
    public float Value;
    Transform Target;
    public float MagnetSpeed;
    /// <summary>
    /// Set only when the item spawns outside battle. If it spawns in battle, this stays 0, so the
    /// two-second wait has already passed if the state later leaves battle.
    /// </summary>
    private float AbsorbeStartTime;
    private readonly float AbSorbeInverval = 2.0f;
    private float Distance;

    public Gloval.E_GAME_STATE eDItemStage = Gloval.E_GAME_STATE.NONE;
    void Start()
    {
        Target = InGameManager.Instance.playerActor.transform;
        eDItemStage = GameManager.Instance.eGameState;
        if (GameManager.Instance.eGameState != Gloval.E_GAME_STATE.BATTLE)
        {
            AbsorbeStartTime = Time.time;
        }
    }

    void Update()
    {
        if (GameManager.Instance.eGameState == Gloval.E_GAME_STATE.BATTLE)
        {
            if (null != Target)
            {

                Distance = Vector3.Distance(transform.position, Target.position);
                if (Distance <= InGameManager.Instance.playerActor.Hstatsdto.MagnetPoint)
                {
                    // Both points are pinned to y 0.3, so the item slides flat. With MagnetSpeed 5
                    // and a 0.02 s frame, each step covers 0.1 units.
                    transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0.3f, transform.position.z), new Vector3(Target.transform.position.x, 0.3f, Target.transform.position.z), Time.deltaTime * MagnetSpeed);
                }
            }
        }
        else
        {
            if (null != Target)
            {
                
                Distance = Vector3.Distance(transform.position, Target.position);
                if(Time.time - AbsorbeStartTime >= AbSorbeInverval)
                {

                     transform.position = Vector3.MoveTowards(new Vector3(transform.position.x, 0.3f, transform.position.z), new Vector3(Target.transform.position.x, 0.3f, Target.transform.position.z), Time.deltaTime * MagnetSpeed);
                    
                }


            }

        }
    }
    public void ReceiveMagnet()
    {
        Target.GetComponent<PlayerActor>().GetDropValue(this);
        // Null Target makes both branches of Update skip movement, so the item is not pulled again
        // after being collected.
        Target = null;

    }
	
}
