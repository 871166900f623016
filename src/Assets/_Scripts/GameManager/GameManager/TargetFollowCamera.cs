/*
 * Places the camera each frame at a fixed height and distance behind its target and aims it there,
 * except on the title screen, where Start only picks the CampFire object as target.
 */
using UnityEngine;


public class TargetFollowCamera : MonoBehaviour
{
    public Transform target;

    public float Damping_Rotation = 3.0f;
    public float MoveZoneHeight = 40.0f;
    public float MoveZoneDistance = 30.0f;
    public float MoveZoneTilt = 45.0f;
    public float MoveZoneCamera_Fov = 37.5f;
    public float CameraRotaionValue = 3.0f;
    public float Camera_fov;
    float CinematicTime;

    [HideInInspector]
    public int CameraCount = 0;

    bool bOnce = false;
    bool bWaveMoveOnce = false;
    void Start()
    {
        if (Gloval.E_GAME_STATE.TITLE == GameManager.Instance.eGameState)
        {
            target = GameObject.Find("CampFire").transform;
        }
    }


    public void LateUpdate()
    {
        if (Gloval.E_GAME_STATE.TITLE != GameManager.Instance.eGameState)
        {
            // The field of view is forced every frame.
            Camera.main.fieldOfView = MoveZoneCamera_Fov;
            // The camera copies the target's x, takes MoveZoneHeight as y and sits
            // MoveZoneDistance behind in z; e.g. target z 10 gives camera z -20 at height 40.
            var actorPosition = new Vector3(target.position.x, 0f, -target.transform.position.z);
            actorPosition.z = target.position.z - MoveZoneDistance;
            actorPosition.y = MoveZoneHeight;

            transform.position = actorPosition;
            transform.LookAt(target);
        }
    }
}
