/*
 * Rebuilds its children from a list of weapon description entries. Entry 0 becomes a multiline
 * description label. Each later entry becomes a stat row whose "Name" labels get the entry's Text
 * and whose other labels get its Value. Entries 1 to 3 are placed at fixed vertical offsets, and
 * entries 1 and 3 get colored gradients.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class SkillDescGrid : MonoBehaviour {
    public GameObject Desc;
    public GameObject SkillStats;
        
    public void SetSkillGrid(List<AWeaponDescDTO> _DescLIST )
    {
        // Destroy is deferred to the end of the frame, so childCount does not drop inside this
        // loop and every old child is reached.
        if ( 0 < this.transform.childCount )
        {
            for( int i = 0; i < this.transform.childCount; i++ )
            {
                Destroy(this.transform.GetChild(i).gameObject);
            }
        }

        for( int i = 0; i < _DescLIST.Count; i++ )
        {
            GameObject obj = null;
                        
            if( 0 == i )
            {
                obj = Instantiate(Desc, new Vector3(-145f, 240f, 0f), Quaternion.identity) as GameObject;
                Regex Reg = new Regex("<br>");
                List<string> TempDesc = new List<string>();
                                                          
                // Splits on the literal "<br>" and appends a newline to each piece, so "A<br>B"
                // adds "A\nB\n" to whatever text the prefab label already has.
                string[] words = Reg.Split(_DescLIST[i].Text);
                string TempStr = string.Empty;
                foreach (string word in words)
                {
                    TempStr = word;
                    TempStr += "\n";
                    TempDesc.Add(TempStr);
                }

                for( int n = 0; n < TempDesc.Count; n++ )
                {
                    obj.GetComponent<UILabel>().text += TempDesc[n];
                }

                obj.transform.parent = this.transform;
                obj.transform.localPosition = Vector3.zero;
                // Setting transform.parent keeps world scale, which changes localScale; this puts
                // the prefab's own scale back as the local scale.
                obj.transform.localScale =  obj.transform.lossyScale;
            }
            else
            {
                obj = Instantiate(SkillStats, new Vector3(-145f, 240f, 0f), Quaternion.identity) as GameObject;
                UILabel[] _Lable = obj.GetComponentsInChildren<UILabel>();

                obj.transform.parent = this.transform;
                obj.transform.localScale =  obj.transform.lossyScale;

                for( int n = 0; n < _Lable.Length; n++ )
                {
                    if( _Lable[n].name.Contains("Name") )
                    {
                        _Lable[n].text = _DescLIST[i].Text;
                    }
                    else
                    {
                        _Lable[n].text = _DescLIST[i].Value;

                        // Index 1 is orange at y -110, 2 keeps its color at y -150, and 3 is light
                        // blue at y -190; indexes above 3 get no position or color here.
                        switch( i )
                        {
                            case 1: 
                                _Lable[n].gradientBottom = new Color(1f, 0.6f, 0f);
                                _Lable[n].gradientTop = new Color(1f, 0.6f, 0f);
                                obj.transform.localPosition = new Vector3(0f, -110f, 0f);   break;
                            
                            case 2: 
                                obj.transform.localPosition = new Vector3(0f, -150f, 0f);     break;

                            case 3: 
                                 _Lable[n].gradientBottom = new Color(0.6f, 0.8f, 0.97f);
                                 _Lable[n].gradientTop = new Color(0.6f, 0.8f, 0.97f);
                                 obj.transform.localPosition = new Vector3(0f, -190f, 0f);  break;
                        }
                    }
                }
            }
        }
    }
}
