/*
 * Drives a chest reward panel: it shows a chest's reward icon, name and key cost, and offers
 * either an open button or a billing button that gets more keys. Opening grants the reward through
 * ServiceRewardManager at once, then a coroutine waits out the chest's open animation before
 * spawning a break effect. Keys come from an in-app purchase or a rewarded ad. After a successful
 * grant, SetChestInfo re-reads the current chest from InGameManager and refills the ChestProperty
 * on UIManager's ChestPanel, which need not be this instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class ChestProperty : MonoBehaviour {

    public UILabel CostKey;
    public UILabel ChestName;
    public UISprite ChestIcon;

    public GameObject BillingBtn;
    public GameObject ChestRewardOpenBtn;

    /// <summary>
    /// Chest whose reward ChestBoxOpen grants; SetChestInfo fills it on the panel's instance only
    /// when the player has enough keys.
    /// </summary>
    public ChestDTO CurrentChestDto;

    /// <summary>
    /// When showing the button, copies the ad and in-app key offer texts from GameManager's
    /// BillinDto into its BillingLabel, so BillinDto must be loaded before this is called with
    /// true.
    /// </summary>
    public void SetBillingBtn(bool _IsSet)
    {
        BillingBtn.SetActive(_IsSet);
        if (_IsSet)
        {
            BillingBtn.GetComponent<BillingLabel>().ADBillingLabel.text = GameManager.Instance.BillinDto.KeyToAD_Text.ToString();
            BillingBtn.GetComponent<BillingLabel>().InAppBillingLabel.text = GameManager.Instance.BillinDto.KeyToInApp_Text.ToString();
        }
    }

    public void SetChestRewardBtn(bool _IsSet)
    {
        ChestRewardOpenBtn.SetActive(_IsSet);
    }

    /// <summary>
    /// Fills the panel straight from caller values: the cost becomes the key label, and the icon is
    /// looked up by sprite name in the given atlas, so that name must exist in that atlas.
    /// </summary>
    public void SetChestRewardInfo(UIAtlas _UiAtlas,string _RewardIconName, string _RewardName,int _RewardCost)
    {
        CostKey.text = _RewardCost.ToString();
        ChestName.text = _RewardName;

       
        ChestIcon.atlas = _UiAtlas;
        ChestIcon.spriteName = _RewardIconName;        
    }

    public void ChestBoxOpen()
    {
        StartCoroutine(CoBoxOpen());
    }

    /// <summary>
    /// The reward is granted as the animation starts, not when it ends, so the profile and labels
    /// are already updated while the chest opens.
    /// </summary>
    public IEnumerator CoBoxOpen()
    {

        Animation AniBox = InGameManager.Instance.CurrentChestObj.GetComponent<Animation>();
        AniBox.Play("ani_chest_open");

            ServiceRewardManager._getChestReward(CurrentChestDto);
            // The gold label is refreshed only for rewards whose icon sprite name contains "gold";
            // the key label below is refreshed for every reward.
            if (ChestIcon.spriteName.Contains("gold"))
            {
                UIManager.Instance.Gold.text = InGameManager.Instance.playerActor.Profile.Gold.ToString();
                UIManager.Instance.SendMessage("CreateGoldItem", SendMessageOptions.DontRequireReceiver);
            }

            UIManager.Instance.Key.text = InGameManager.Instance.playerActor.Profile.Key.ToString();

            // Hiding the open button right after the grant keeps it from being pressed again while
            // the animation runs.
            SetChestRewardBtn(false);

        // Polls once per frame against Time.time; a 1.5 s clip started at time 10.0 ends the loop
        // on the first frame where Time.time reaches 11.5.
        float BoxAniLength = AniBox.GetClip("ani_chest_open").length;
        float BoxAniStartTime = Time.time;
        while (true)
        {
            if (Time.time - BoxAniStartTime >= BoxAniLength)
            {
                GameObject ChestDestroyEffect = Instantiate(Resources.Load(PathTable.EffectPath + PathTable.ChestDestroyEffect)) as GameObject;
                ChestDestroyEffect.transform.position = InGameManager.Instance.CurrentChestObj.transform.position;

                // In the editor the chest stays active after the effect; on a device it is hidden.
                if (!Application.isEditor)
                {                   
                    InGameManager.Instance.CurrentChestObj.SetActive(false);                    
                }
                yield break;
            }
            yield return null;

        }

    }

    /// <summary>
    /// On a device this starts the Android key purchase; in the editor no purchase is made and
    /// KeyInAppReward runs at once.
    /// </summary>
    public void KeyInAppBilling()
    {
        if (!Application.isEditor)
        {
            InAppClient.BuyKeyCashAndroid();
        }
        else
        {
            KeyInAppReward();
        }
    }

    /// <summary>
    /// Grants KeyToInApp_Value keys when ServiceRewardManager's check passes, then refreshes the
    /// key label and re-evaluates the current chest so the panel can switch from billing to open.
    /// </summary>
    public void KeyInAppReward()
    {       
        if (ServiceRewardManager._InAppRewardCheck((int)Gloval.Reward_Type.Key, GameManager.Instance.BillinDto.KeyToInApp_Value))
        {
            UIManager.Instance.SendMessage("CreateKeyItem", SendMessageOptions.DontRequireReceiver);
            UIManager.Instance.Key.text = InGameManager.Instance.playerActor.Profile.Key.ToString();
            SetChestInfo();
            SetChestRewardBtn(true);
        }             


        // The billing button is hidden whether or not the grant succeeded.
        SetBillingBtn(false);

    }

    /// <summary>
    /// Shows the rewarded video only if the zone is ready; keys are granted in the result callback
    /// and only for a Finished result, so skipped or failed views grant nothing.
    /// </summary>
    public void KeyADBilling()
    {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            Advertisement.Show("rewardedVideoZone", new ShowOptions
            {
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        // Reward the user for watching the ad to completion.
                        if (ServiceRewardManager._ADRewardCheck((int)Gloval.Reward_Type.Key, GameManager.Instance.BillinDto.KeyToAD_Value))
                        {
                            UIManager.Instance.SendMessage("CreateKeyItem", SendMessageOptions.DontRequireReceiver);
                            UIManager.Instance.Key.text = InGameManager.Instance.playerActor.Profile.Key.ToString();

                            SetChestInfo();
                            SetChestRewardBtn(true);
                        }
                    }
                }
            });
        }

        // Runs as soon as Show returns, before the ad result arrives, and also when no ad was
        // ready, so the billing button closes in every case.
        SetBillingBtn(false);
    }


    /// <summary>
    /// Finds the current chest by matching the chest object's name against each index as a string:
    /// a chest named "2" with CurrentChestCount 5 matches at i = 2, while a name that is no index
    /// below the count changes nothing.
    /// </summary>
    private void SetChestInfo()
    {      
        for (int i = 0; i < InGameManager.Instance.CurrentChestCount; i++)
        {
            if (InGameManager.Instance.CurrentChestObj.transform.name.Equals(i.ToString()))
            {
                ChestProperty ChestPanelPro = UIManager.Instance.ChestPanel.GetComponent<ChestProperty>();
                // With 5 keys and a ChestKey of 3 the open path runs and returns; with 2 keys the
                // billing button is shown instead and the loop goes on, though no later index can
                // match the same name.
                if (InGameManager.Instance.playerActor.Profile.Key >= InGameManager.Instance.ChestStagedto.ChestList[i].ChestKey)
                {
                    ChestPanelPro.CurrentChestDto = InGameManager.Instance.ChestStagedto.ChestList[i];
                    ChestPanelPro.SetChestRewardBtn(true);
                    // Picks the atlas that holds the reward's icon by item type; an unknown type
                    // leaves the previous atlas while the sprite name below is still replaced.
                    switch (InGameManager.Instance.ChestStagedto.ChestList[i].RewardItemDTO.ItemType)
                    {

                        case (int)e_ChestItemType.E_CHEST_ITEM_GOLD: // 무역품
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.InvenAtlas;
                            break;
                        case (int)e_ChestItemType.E_CHEST_ITEM_KEY: // 원자재
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.InvenAtlas;
                            break;
                        case (int)e_ChestItemType.E_CHEST_ITEM_WEAPON: // weapon
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.EquipWeaponAtlas;
                            break;
                        case (int)e_ChestItemType.E_CHEST_ITEM_ARMOR: // armor
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.EquipArmorAtlas;
                            break;
                        case (int)e_ChestItemType.E_CHEST_ITEM_AMULET: // amulet
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.EquipAmuletAtlas;
                            break;
                        case (int)e_ChestItemType.E_CHEST_ITEM_RING: // ring
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.EquipRingAtlas;
                            break;
                        case (int)e_ChestItemType.E_CHEST_ITEM_FACE: // face
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.EquipFaceAtlas;
                            break;
                        case (int)e_ChestItemType.E_CHEST_ITEM_STATS: // stats
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.StatsAtlas;
                            break;
                        case (int)e_ChestItemType.E_CHEST_ITEM_ABILITY: // skill
                            ChestPanelPro.ChestIcon.atlas = GameManager.Instance.AbilitySkillAtlas;
                            break;
                        default:Debug.Log("Not Found Reward Chest Item"); break;
                    }
                    ChestPanelPro.ChestIcon.spriteName = InGameManager.Instance.ChestStagedto.ChestList[i].RewardItemDTO.ItemIcon;
                    ChestPanelPro.ChestName.text = InGameManager.Instance.ChestStagedto.ChestList[i].RewardItemDTO.ItemName;
                    ChestPanelPro.CostKey.text = InGameManager.Instance.ChestStagedto.ChestList[i].ChestKey.ToString();
                    return;
                }
                else
                {
                    ChestPanelPro.SetBillingBtn(true);                    
                }


            }

        }

    }


}
