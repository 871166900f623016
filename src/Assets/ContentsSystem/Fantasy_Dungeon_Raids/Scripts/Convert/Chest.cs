using UnityEngine;

public class Chest : ColliderBase {
    public UISprite ChestIcon;
    public UILabel ChestName;
    public UILabel CostKey;

    //플레이어가 상자에 다가가면 상자의 보상과 열쇠 비용을 상자 패널에 표시
    protected override void OnColliderEnter(ColliderBase other)
    {
        if (other.TypeID != COLLIDERTYPE.COLL_PLAYERBODY) return;

        GameManager gm = GameManager.Instance;
        UIAtlas[] atlasByItemType = { null, gm.InvenAtlas, gm.InvenAtlas, gm.EquipWeaponAtlas, gm.EquipArmorAtlas, gm.EquipAmuletAtlas, gm.EquipRingAtlas, gm.EquipFaceAtlas, gm.StatsAtlas, gm.AbilitySkillAtlas };
        ChestDTO chestDto = InGameManager.Instance.ChestStagedto.ChestList[int.Parse(name)];
        ChestProperty chestPanel = UIManager.Instance.ChestPanel.GetComponent<ChestProperty>();
        bool enoughKey = InGameManager.Instance.playerActor.Profile.Key >= chestDto.ChestKey;

        InGameManager.Instance.CurrentChestObj = gameObject;
        UIManager.Instance.ChestPanel.SetActive(true);
        chestPanel.CurrentChestDto = chestDto;
        chestPanel.SetChestRewardInfo(atlasByItemType[chestDto.RewardItemDTO.ItemType], chestDto.RewardItemDTO.ItemIcon, chestDto.RewardItemDTO.ItemName, chestDto.ChestKey);
        chestPanel.SetChestRewardBtn(enoughKey);
        chestPanel.SetBillingBtn(!enoughKey);
    }

    protected override void OnColliderExit(ColliderBase other)
    {
        if (other.TypeID == COLLIDERTYPE.COLL_PLAYERBODY) UIManager.Instance.ChestPanel.SetActive(false);
    }
}
