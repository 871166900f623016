/*
 * Touch handler: marks GameManager as lobby, then loads scene 0_1.
 */
using UnityEngine;

public class LobbySceneLoad : MonoBehaviour
{
    public void TouchtoHome()
    {
        GameManager.Instance.eGameState = Gloval.E_GAME_STATE.LOBBY;
        Application.LoadLevel("0_1");

    }
}
