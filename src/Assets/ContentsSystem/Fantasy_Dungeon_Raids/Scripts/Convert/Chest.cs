/*
 * Shows the chest panel while the player's body collider touches this chest and hides it when the
 * player leaves. It records this chest as InGameManager's current chest before the panel's
 * SetChestInfo message runs, so that handler can find it.
 */
using UnityEngine;

public class Chest : ColliderBase {
    public UISprite ChestIcon;
    public UILabel ChestName;
    public UILabel CostKey;

    //플레이어가 상자에 다가가면 상자 패널에 보상과 열쇠 비용을 표시
    protected override void OnColliderEnter(ColliderBase other)
    {
        if (other.TypeID != COLLIDERTYPE.COLL_PLAYERBODY) return;

        InGameManager.Instance.CurrentChestObj = gameObject;
        UIManager.Instance.ChestPanel.SetActive(true);
        UIManager.Instance.ChestPanel.SendMessage("SetChestInfo");
    }

    protected override void OnColliderExit(ColliderBase other)
    {
        if (other.TypeID == COLLIDERTYPE.COLL_PLAYERBODY) UIManager.Instance.ChestPanel.SetActive(false);
    }
}
