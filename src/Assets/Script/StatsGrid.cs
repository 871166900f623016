/*
 * On Start, creates one item row for each record that AbilityStatsManager lists. It names each row
 * by its dictionary key and sets the row's icon sprite and level text, then repositions the grid.
 * After that it copies six values from the player's HeroStatsDTO into labels; SetStatsInfo is
 * public, so it can refresh those labels later.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsGrid : MonoBehaviour {
    public GameObject item;
    public UILabel lbLifePoint;
    public UILabel lbAttackPoint;
    public UILabel lbDefencePoint;
    public UILabel lbLifeRecovery;
    public UILabel lbAttackSpeed;
    public UILabel lbMoveSpeed;

    void Start()
    {
        SetInvenStatsAbility();
        SetStatsInfo();
    }
    
    void SetInvenStatsAbility()
    {
        Dictionary<long, AStatsDTO> _StatsDto = AbilityStatsManager._getList();

        int i = 0;
        foreach (KeyValuePair<long, AStatsDTO> pair in _StatsDto)
        {
            // The row is filled from the record that _getOne returns for this entry's uno, not
            // directly from pair.Value.
            AStatsDTO _Stats = AbilityStatsManager._getOne(_StatsDto, pair.Value.uno);

            GameObject go = Instantiate( item, new Vector3(-145f, 240f, 0f), Quaternion.identity ) as GameObject;
            go.transform.parent = this.transform;
            go.transform.localScale = go.transform.lossyScale;

            // Naming the row by its key lets the row be matched back to its record.
            go.name = pair.Key.ToString();

            SetAstatsList(go, _Stats, i);
            i++;
        }
        
        // Called once after all rows are added so UIGrid lays them out together.
        GetComponent<UIGrid>().Reposition();
    }
    
    void SetAstatsList(GameObject _Go, AStatsDTO _Astatedto, int _Idx)
    {
        UIProperty _Uiproperty = _Go.GetComponent<UIProperty>();
        _Uiproperty.IconSprite.spriteName = _Astatedto.Icon;
        _Uiproperty.IconLevel.text = _Astatedto.Level.ToString();
    }
    
    public void SetStatsInfo()
    {
        HeroStatsDTO _Hstatsdto = GameManager.Instance.playerActor.Hstatsdto;
        
        lbLifePoint.text = _Hstatsdto.LifeMax.ToString();
        lbAttackPoint.text = _Hstatsdto.AttackPoint.ToString();
        lbDefencePoint.text = _Hstatsdto.DefencePoint.ToString();
        lbLifeRecovery.text = _Hstatsdto.LifeRecovery.ToString();
        lbAttackSpeed.text = _Hstatsdto.AttackSpeed.ToString();
        lbMoveSpeed.text = _Hstatsdto.MoveSpeed.ToString();
    }
}
