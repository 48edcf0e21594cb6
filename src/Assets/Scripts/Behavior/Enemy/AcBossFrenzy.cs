/*
 * Runs a boss frenzy that picks one of three scene zones, burns it for m_delay seconds and then
 * collapses it. OnStart picks the zone, turns the boss toward the zone's kill point and lowers the
 * defence value. It also schedules dust at 1.8 s, then fire and the Damage coroutine at 2 s.
 * Damage calls CutOff and DoDamage about once per second, moves the zone's enemies out through
 * MoveAll on its first repeat, and ends with DestoryArea. The isPlayer flag, set by DoDamage when
 * a cover owned by "Player" is caught, decides what MoveAll reports.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcBossFrenzy : Action
    {
        /// <summary>
        /// Radius used both for the area attack and for the cover search around the zone's kill
        /// point.
        /// </summary>
        float m_radius = 10;
        /// <summary>
        /// Seconds the zone burns: the fire effect is given this duration and Damage ticks once for
        /// each remaining whole second.
        /// </summary>
        private int m_delay = 15;
        bool isPlayer = false;
        /// <summary>
        /// Chosen zone, 1 to 3, or -1 before OnStart runs, which CutOff and DestoryArea treat as
        /// nothing to do; arrays such as m_Zone and m_Tower are indexed with m_AreaIndex - 1.
        /// </summary>
        int m_AreaIndex = -1;
        Transform m_killPoint;
        EnemyModel m_EnemyModel;
        public override void OnAwake()
        {
            m_EnemyModel = GetComponent<EnemyModel>();
            isPlayer = false;
        }
        public override void OnStart()
        {
            System.Random rd = new System.Random();
            // Next excludes its upper bound, so the zone is 1, 2 or 3; the index is also written
            // to the scene manager.
            m_AreaIndex = rd.Next(1, 4);
            m_killPoint = BossCLGSceneMgr.Ins.m_Zone[m_AreaIndex - 1].transform.Find("kill");
            BossCLGSceneMgr.Ins.m_AreaIndex = m_AreaIndex;
            // With the default m_delay of 15 the zone collapses roughly 17 s after OnStart, 2 s of
            // lead-in plus 15 s of ticks.
            TimerUtil.In(1.8f, () =>
            {
            PlayEffect(Effect.FenChen, true, 0, false);
            });
            TimerUtil.In(2, () =>
            {
            PlayEffect(Effect.Fire, false, m_delay, true);
            // The coroutine runs on the scene canvas rather than on this task, so the ticks
            // continue after the task has finished.
            BattleUIManager.Instance.SceneCanvas.StartCoroutine(Damage());
            });
            Vector3 targetPosition = m_killPoint.position;
            // Writing the kill point to m_AimTargetV lets other tasks in the tree read the same
            // aim point.
            Owner.SetVariableValue("m_AimTargetV", targetPosition);
            ShortcutExtensions.DOLookAt(transform, targetPosition, 0.5f, AxisConstraint.None, null);
            // frenzy_lose from the boss table is subtracted from the current defence value once
            // per frenzy.
            int lose = boss_level.Instance().getIntById("1", "frenzy_lose");
            BossCLGGameMgr.Instance.Current_DefenceValue -= lose;
        }

        /// <summary>
        /// Count tracks the next whole second, and a tick runs each time totalTime falls to Count -
        /// 1. With m_delay 15 the first tick is immediate and the rest come at 14, 13 and so on
        /// down to 0 seconds left, about 16 ticks in all. Only one tick runs per frame.
        /// </summary>
        IEnumerator Damage()
        {
            float totalTime = m_delay;

            int Count = m_delay;
            bool isMove = false;
            CutOff();
            DoDamage();
            while (totalTime > 0)
            {
                totalTime -= Time.deltaTime;
                if (totalTime <= Count - 1)
                {
                    Count--;
                    CutOff();
                    DoDamage();
                    if (!isMove)
                    {
                        // Only the first repeated tick moves units, about one second after the
                        // burn starts.
                        MoveAll();
                        isMove = true;
                    }
                }
                yield return 0;
            }
            DestoryArea();
        }

        /// <summary>
        /// Damages everything within m_radius of the kill point using param_6 of the current skill.
        /// It then checks whether a cover owned by "Player" lies in the area.
        /// </summary>
        private void DoDamage()
        {
            DamageInfo.DamageType t = DamageInfo.DamageType.EnemyAxe;
            DamageInfo info = null;
            var m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
            float pre = m_EnemyModel.GetSkillFloatValue(m_curSkillId.Value, "param_6");
            Transform target = BossCLGSceneMgr.Ins.m_Zone[m_AreaIndex - 1].transform.Find("kill");
            info = new DamageInfo(m_EnemyModel, t, target, pre);
            // In PvE the RobotBlockers mask is hit; otherwise only the Police layer is hit.
            int layer = GlobalLevelData.Instance.IsPve() ? Layers.Mask.RobotBlockers : 1 << Layers.Police;
            BattleUtil.AttackMulti(info, m_radius, layer);
            // Once isPlayer is true the cover scan is skipped until the flag is cleared below.
            if (info.Hit != null && !isPlayer)
            {
                Vector3 myPos = BossCLGSceneMgr.Ins.m_Zone[m_AreaIndex - 1].transform.Find("kill").position;
                List<CoversManager.CoverPointEntry> list = CoversManager.Instance.GetNearbyCover(myPos, m_radius);
                for (int i = 0; i < list.Count; i++)
                {
                    List<string> strs = list[i].GetOwners();
                    if (strs.Contains("Player"))
                    {
                        isPlayer = true;
                        break;
                    }
                }
            }
            // If the player is riding and was caught, the game state switches to God and the flag
            // clears, so MoveAll sends PLAYARRIVE rather than setting IsRuin.
            if (PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride && isPlayer)
            {
                PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_God;
                isPlayer = false;
            }
        }

        //区域内掩体设为不可用
        private void CutOff()
        {
            if (m_AreaIndex == -1 || m_AreaIndex > 3)
            {
                return;
            }
            // Zone n owns covers 2(n-1) and 2(n-1)+1; for example zone 2 owns covers 2 and 3. Both
            // the Player and Box entries are marked full.
            int start = (m_AreaIndex - 1) * 2;
            for (int i = start; i < start + 2; i++)
            {
                CoversManager.Instance.SetCoverFull(EnemyModel.E_TEAM.Player, i);
                Debug.LogWarning("Player设置某个掩体不可用:" + i);
                CoversManager.Instance.SetCoverFull(EnemyModel.E_TEAM.Box, i);
                Debug.LogWarning("Box设置某个掩体不可用:" + i);
            }
        }

        //区域崩塌
        private void DestoryArea()
        {
            if (m_AreaIndex == -1 || m_AreaIndex > 3)
            {
                return;
            }
            // Zone 1 hides m_GuoDao 0, zone 3 hides m_GuoDao 1, and zone 2 hides both.
            switch (m_AreaIndex)
            {
                case 1:
                    BossCLGSceneMgr.Ins.m_GuoDao[0].SetActive(false);
                    break;
                case 2:
                    BossCLGSceneMgr.Ins.m_GuoDao[0].SetActive(false);
                    BossCLGSceneMgr.Ins.m_GuoDao[1].SetActive(false);
                    break;
                case 3:
                    BossCLGSceneMgr.Ins.m_GuoDao[1].SetActive(false);
                    break;
            }
            int start = (m_AreaIndex - 1) * 2;
            for (int i = start; i < start + 2; i++)
            {
                BossCLGSceneMgr.Ins.m_PlayCover[i].gameObject.SetActive(false);
                BossCLGSceneMgr.Ins.m_SecondCover[i].gameObject.SetActive(false);
            }
            PlayEffect(Effect.PoSui, true, 0, false);
            BossCLGSceneMgr.Ins.m_Tower[m_AreaIndex - 1].SetActive(false);
            BossCLGSceneMgr.Ins.m_Zone[m_AreaIndex - 1].transform.Find("Mesh").gameObject.SetActive(false);
        }

        //特效
        private void PlayEffect(Effect e, bool isAutoClose, float persistentTime, bool isDontClose = false)
        {
            // Each effect is placed at a named child of the chosen zone: fire, break or crazy.
            GameObject zone = BossCLGSceneMgr.Ins.m_Zone[m_AreaIndex - 1];

            GameObject g;
            switch (e)
            {
                case Effect.Fire:
                    g = BossCLGSceneMgr.Ins.m_FirePrefab;
                    g = GameObject.Instantiate(g);
                    g.transform.localScale = Vector3.one;
                    g.transform.position = zone.transform.Find("fire").transform.position;
                    break;
                case Effect.PoSui:
                    g = BossCLGSceneMgr.Ins.m_PoSuiEffect;
                    g = GameObject.Instantiate(g);
                    g.transform.localScale = Vector3.one;
                    AudioMusicManager.PlayEffectByID("fight_bomb", m_EnemyModel.gameObject.audio, 0);
                    g.transform.position = zone.transform.Find("break").transform.position;
                    break;
                case Effect.FenChen:
                    g = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SHBOSSHiTBOMB);
                    g.transform.position = zone.transform.Find("crazy").transform.position;
                    break;
                default:
                    g = null;
                    break;
            }
            // With isDontClose the effect is simply switched on with no timer. Otherwise it starts
            // hidden and EffectUtil.PlayEffect runs it using isAutoClose and persistentTime.
            if (isDontClose)
            {
                g.SetActive(true);
            }
            else
            {
                g.SetActive(false);
                BattleUIManager.Instance.SceneCanvas.StartCoroutine(EffectUtil.PlayEffect(g, isAutoClose, persistentTime));
            }
        }

        //强制移动全部人
        private void MoveAll()
        {
            if (!BossCLGSceneMgr.Ins.m_AreaEnemy.ContainsKey(m_AreaIndex))
            {
                return;
            }
            List<EnemyModel> list = BossCLGSceneMgr.Ins.m_AreaEnemy[m_AreaIndex];
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                if (list[i] != null)
                {
                    Debugger.Log("转移：" + list[i].name + ",崩塌：" + m_AreaIndex);
                    MoveToAnotherCover(list[i]);
                }
            }
            // The zone's list is emptied after the move, so the moved enemies are no longer listed
            // under the collapsing zone.
            list.Clear();
            if (isPlayer)
            {
                BossCLGGameMgr.Instance.IsRuin = true;
            }
            else
            {
                vp_GlobalEvent.Send(EventName.PLAYARRIVE);
            }
        }
        private void MoveToAnotherCover(EnemyModel e)
        {
            // Picks a random cover of the enemy's own team, claims a sub-position there and
            // teleports the enemy. It then broadcasts RESETINDEX with that cover index passed in
            // both index slots.
            EnemyModel.E_TEAM teamType = e.RobotData.m_team;
            List<CoversManager.CoverPointEntry> coverList = CoversManager.Instance.GetCoverList(teamType);
            int index = CoversManager.Instance.GetRandomCoverIndex(teamType);
            Debugger.Log("处理：" + e.name + ",teamType:" + teamType);
            Vector3 newPos = CoversManager.Instance.UseCoverSubPos(index, teamType, e.ID, e);
            Debugger.Log("转移index为：" + index + "Pos:" + newPos);
            e.transform.position = newPos;
            vp_GlobalEvent<EnemyModel, int,int>.Send(EventName.RESETINDEX, e, index,index);
        }
    }
}
