/*
 * Spawns a stage's enemies up front and releases them in timed waves, then answers target queries
 * over the live set. SetEnemySpawnPos fills the spawn-point table and caches the player.
 * InitEnemySpawn builds every enemy parked and inert under integer keys, and the EnemyStartAI
 * coroutine moves them onto random spawn points and starts their AI in the same key order.
 * DicEnemys is the shared state: RemoveEnemy drops entries, and the nearest-enemy queries skip any
 * entry that is dead or not yet activated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyPathManager : MonoBehaviour
{
    private static EnemyPathManager _Instance = null;
    /// <summary>
    /// Cached by SetEnemySpawnPos; AngelNearEnemy reads its forward vector, so that call must come
    /// first.
    /// </summary>
    public PlayerActor playerActor;

    public int CurrentWaveCount = 0;
    public int StageTotalCount = 0;
    public int OnceWaveCount = 0;
    // 현재 스폰할 몬스터 SpawnPos 보관.
    public Dictionary<int, GameObject> DicEnemySpawnPos = new Dictionary<int, GameObject>();
    // 모든몬스터 SpawnPos.
    public Dictionary<int, GameObject> DicThemeEnemySpawnPos = new Dictionary<int, GameObject>();
    // 필드에 스폰된 몬스터 관리.
    public Dictionary<int, GameObject> DicEnemys = new Dictionary<int, GameObject>();

    /// <summary>
    /// Parent object whose direct children are the spawn points.
    /// </summary>
    public GameObject Trigger;



    public static EnemyPathManager Instance
    {
        get
        {
            // When the prefab already carries this component, _Instance is set by that component's
            // Awake during Instantiate, not here; AddComponent also runs Awake on the new
            // component.
            if (_Instance == null)
            {
                GameObject go;
                go = Instantiate(Resources.Load("SystemPrefab/EnemyPathManager")) as GameObject;
                go.name = "EnemyPathManager";

                if (null == go.GetComponent<EnemyPathManager>())
                {
                    _Instance = go.AddComponent<EnemyPathManager>();
                }

            }

            return _Instance;
        }

    }

    void Awake()
    {
        _Instance = this;
    }


    public void SetEnemySpawnPos()
    {
        playerActor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActor>();
        Trigger = GameObject.FindGameObjectWithTag("Trigger");

        // 몬스터 스폰 영역에 앉혀놓은 웨이포인트.
        DicEnemySpawnPos.Clear();
        // Clearing first keeps repeat calls from throwing on duplicate keys in Add; keys run 0 to
        // childCount-1, which GetMonsterSpawnPos relies on.
        for (int i = 0; i < Trigger.transform.childCount; i++)
        {
            DicEnemySpawnPos.Add(i,Trigger.transform.GetChild(i).gameObject);
        }

    }





    /// <summary>
    /// idx runs across all spawn entries and serves as the enemy's name, DicEnemys key and DropList
    /// index, so DropList needs at least the sum of SpawnCount. Example: SpawnCount [2,1] gives
    /// keys 0 and 1 for entry 0 and key 2 for entry 1. Keys restart at 0 on each call, so DicEnemys
    /// must not still hold them or Add throws.
    /// </summary>
    public void InitEnemySpawn(BattleStageDTO _battledto)
    {
        int idx = 0;
        StageTotalCount = _battledto.TotalCount;
        OnceWaveCount = _battledto.TotalCount;
        for (int i = 0; i < _battledto.SpawnCount.Count; i++)
        {
            for (int k = 0; k < _battledto.SpawnCount[i]; k++)
            {

                GameObject go = null;
                if ((int)Gloval.e_EnemyType.E_BOSS == _battledto.SpawnList[i].Type)
                {
                    go = Instantiate(Resources.Load("SystemPrefab/HighEnemyActor")) as GameObject;
                }
                else
                {
                    go = Instantiate(Resources.Load("SystemPrefab/EnemyActor")) as GameObject;
                }

                GameObject model = Instantiate(Resources.Load(PathTable.GetEnemyPrefabName(_battledto.SpawnList[i].Prefab))) as GameObject;

                go.name = idx.ToString();
                model.transform.parent = go.transform;
                model.transform.localPosition = Vector3.zero;
                // The root takes over the model's scale and the model is reset to unit scale, so
                // size lives on the root.
                go.transform.localScale = model.transform.localScale;
                model.transform.localScale = Vector3.one;
                model.transform.localRotation = Quaternion.identity;

                // Parked at height 100+k with collision off until EnemyStartAI places and enables
                // it; in the example above, keys 0, 1, 2 sit at heights 100, 101, 100.
                go.transform.position = new Vector3(0, 100+k, 0);
                go.GetComponent<Actor>().CollCapsule = go.GetComponent<CapsuleCollider>();
                go.GetComponent<Actor>().CollCapsule.enabled = false;


                if ((int)Gloval.e_EnemyType.E_BOSS == _battledto.SpawnList[i].Type)
                {
                    HighEnemyActor actor = go.GetComponent<HighEnemyActor>();
                    actor.SpawnIdx = idx;
                    DicEnemys.Add(idx, go);
                    actor.StartActor(_battledto.SpawnList[i], _battledto.DropList[idx]);
                    UIManager.Instance.CreateBossGauge(actor);
                }
                else
                {
                    go.GetComponent<EnemyActor>().SpawnIdx = idx;
                    DicEnemys.Add(idx, go);
                    go.GetComponent<EnemyActor>().StartActor(_battledto.SpawnList[i], _battledto.DropList[idx]);
                }
                idx++;
            }
        }
    }



    /// <summary>
    /// Each element is one wave's enemy count, released in key order, so the counts must not sum
    /// past the number created and those keys must still exist. Example: [3,2] waits 5s, releases
    /// keys 0, 1, 2 at 0.7s intervals, waits 5s, then releases 3 and 4.
    /// </summary>
    public IEnumerator EnemyStartAI(List<int> _WaveCount)
    {
        int idx = 0;
        for (int i = 0; i < _WaveCount.Count; i++)
        {
            // Only before the first wave: loading texture moved to y 1000, controller to y 0,
            // stage-name fade replayed, pause button shown.
            if(0==i)
            {
                UIManager.Instance.LoadinTexture.transform.localPosition = new Vector3(UIManager.Instance.LoadinTexture.transform.localPosition.x, 1000, 0);
                UIManager.Instance.Controller.transform.localPosition = new Vector3(UIManager.Instance.Controller.transform.localPosition.x, 0, 0);

               UIManager.Instance.StageName.GetComponent<TweenAlpha>().ResetToBeginning();
               UIManager.Instance.StageName.GetComponent<TweenAlpha>().Play();

               UIManager.Instance.PauseBtn.SetActive(true);
            }

            yield return new WaitForSeconds(5f);
            
            for (int j = 0; j < _WaveCount[i]; j++)
            
            {
                yield return new WaitForSeconds(0.7f);
                DicEnemys[idx].transform.position = GetMonsterSpawnPos();
                DicEnemys[idx].GetComponent<FSMState>().StartAi();
                DicEnemys[idx].GetComponent<Actor>().CollCapsule.enabled = true;
                idx++;
            }
        }

        yield break;
    }


    /// <summary>
    /// Matches by name, which InitEnemySpawn sets to the key. The break is required: removing from
    /// a Dictionary invalidates its enumerator, so continuing would throw.
    /// </summary>
    public void RemoveEnemy(GameObject _go)
    {


        foreach (KeyValuePair<int, GameObject> values in DicEnemys)
        {
            if (values.Value.name == _go.name)
            {
                DicEnemys.Remove(values.Key);
                break;
            }
        }
    }

    /// <summary>
    /// Live enemies with a TargetPlayer mark that target dead and drop to idle; those without one
    /// are skipped.
    /// </summary>
    public void PlayerDieAction()
    {
        foreach (KeyValuePair<int, GameObject> values in DicEnemys)
        {
            if (false == values.Value.GetComponent<Actor>().IsDead)
            {
                if ( null == values.Value.GetComponent<FSMState>().TargetPlayer )
                {
                    continue;
                }



                values.Value.GetComponent<FSMState>().TargetPlayer.IsDead = true;
                values.Value.GetComponent<FSMState>().ChangeState(FSMState.E_FSMState.E_IDLE);
            }
        }
    }


    /// <summary>
    /// Closest live, activated enemy measured from _go, inside a cone around the player's forward;
    /// null if none. Vector3.Angle gives 0 to 180, and left-side enemies (AngleDir -1) become 360
    /// minus that, so the cone spans under 35 degrees right or 36 left. Example: 30 left becomes
    /// 330 and passes; 40 left becomes 320 and fails.
    /// </summary>
    public GameObject AngelNearEnemy(GameObject _go)
    {
        GameObject nearGo = null;
        float angle = 0;
        float distance = 0;
        float minDist = Mathf.Infinity;

        Vector3 posDir = new Vector3();
        Vector3 targetHeading = new Vector3();

        foreach (KeyValuePair<int, GameObject> values in DicEnemys)
        {

            if (true==values.Value.GetComponent<Actor>().IsDead )
            {
                continue;
            }



            if (values.Value.GetComponent<FSMState>().isStartAi == false)
            {
                continue;
            }


            posDir = (values.Value.transform.position - _go.transform.position);
            targetHeading = playerActor.transform.forward;

            angle = Vector3.Angle(posDir, targetHeading);
            if (-1 == AngleDir(targetHeading, posDir, Vector3.up))
            {
                angle = 360 - angle;
                
                // A remapped value above 359.9999 becomes 361, which still passes the
                // greater-than-324 test.
                if( 359.9999f <angle)
                {
                    angle = 361;
                }
            }

            distance = Vector3.Distance(values.Value.transform.position, _go.transform.position);


            if (35 > angle
                || 324 < angle)
            {
                if (minDist > distance)
                {
                    minDist = distance;
                    nearGo = values.Value;
                }
            }
        }



        return nearGo;
    }

    /// <summary>
    /// Sign of the up component of fwd cross targetDir: in Unity's left-handed axes 1 means right
    /// of fwd, -1 left, 0 when parallel or a vector is zero.
    /// </summary>
    private int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0)
        {

            return 1;
        }
        else if (dir < 0.0)
        {

            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Nearest live, activated enemy to _go, skipping the entry named like _go's root so a caller
    /// inside an enemy hierarchy does not find itself; null if none.
    /// </summary>
    public GameObject NearEnemy(GameObject _go)
    {
        GameObject nearGo = null;
        float minDist = Mathf.Infinity;
        float distance = 0;
        foreach (KeyValuePair<int, GameObject> values in DicEnemys)
        {

            if (values.Value.name == _go.transform.root.name )
            {
                continue;
            }

            if (values.Value.GetComponent<FSMState>().isStartAi == false)
            {
                continue;
            }

            if (true==values.Value.GetComponent<Actor>().IsDead)
            {
                continue;
            }

            distance = Vector3.Distance(values.Value.transform.position, _go.transform.position);

            if (minDist > distance)
            {
                minDist = distance;
                nearGo = values.Value;

            }
        }

        return nearGo;
    }






    /// <summary>
    /// Integer Random.Range excludes the upper bound, so idx is a valid key; with no spawn points
    /// nothing matches and Vector3.zero is returned.
    /// </summary>
    Vector3 GetMonsterSpawnPos()
    {
        Vector3 pos = Vector3.zero;


        int idx = Random.Range(0, DicEnemySpawnPos.Count);

        foreach (KeyValuePair<int, GameObject> values in DicEnemySpawnPos)
        {
            if (idx == values.Key)
            {
                pos = values.Value.transform.position;
                break;
            }
        }

        return pos;
    }



    /// <summary>
    /// Nearest live, activated enemy to _go. Whenever a closer one displaces the current candidate,
    /// the displaced candidate's bGuideTartget flag is cleared; the returned enemy's flag is left
    /// as is.
    /// </summary>
    public GameObject FindGuideProjectileTarget(GameObject _go)
    {
        GameObject nearGo = null;
        float minDist = Mathf.Infinity;
        float distance = 0;

        foreach (KeyValuePair<int, GameObject> values in DicEnemys)
        {
            if (values.Value.GetComponent<FSMState>().isStartAi == false)
            {
                continue;
            }


            if (true == values.Value.GetComponent<Actor>().IsDead)
            {
                continue;
            }

            distance = Vector3.Distance(values.Value.transform.position, _go.transform.position);

            if (minDist > distance)
            {
                if( null != nearGo  && nearGo.GetComponent<Actor>().bGuideTartget)
                {
                    nearGo.GetComponent<Actor>().bGuideTartget = false;
                }


                nearGo = values.Value;
                minDist = distance;
            }
        }

        return nearGo;
    }
}
