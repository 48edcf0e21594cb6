/*
 * Spawns a random-sized row of spider enemies in front of the owner, each with a summon effect,
 * then sets up each spawned enemy's data, animator and behavior tree. OnAwake caches the owner's
 * EnemyModel. Summon reads that model's position, facing and AI id on every update. The effect
 * objects are gathered during the loop and removed together by a one-second timer callback.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BehaviorDesigner.Runtime.Tasks.Enemy {
    [TaskCategory("Enemy/Spider")]
    public class AcSummonSpiders : Action
    {
        private EnemyModel _enemyModel = null;

        [SerializeField] private float _summonDis = 2;

        [SerializeField] private int _minNum = 3;

        [SerializeField] private int _maxNum = 4;

        [SerializeField]private string _spiderId = string.Empty;

        public override void OnAwake()
        {
            _enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            Summon();
            return TaskStatus.Success;
        }

        private void Summon()
        {
            Debug.Log("Summon Spider");
            //随机数量

            Vector3 dir = _enemyModel.transform.forward;
            //获取右方向
            Vector3 right = _enemyModel.transform.right;
            dir.y = 0;
            Vector3 summonPoint = _enemyModel.transform.position + dir * _summonDis;

            // The int overload of Random.Range excludes its upper bound, so the +1 makes _maxNum
            // reachable; with 3 and 4 the count is 3 or 4.
            int generateNum = UnityEngine.Random.Range(_minNum,_maxNum+1);
            int summonOffesetId = generateNum / 2;

            float offset = 1.5f; // 距离偏移

            List<GameObject> effcts = new List<GameObject>();
            // The index is centred on zero: with 4 spiders summonOffesetId is 2 and i runs -2..1,
            // and with 3 it is 1 and i runs -1..1. Each spider is placed along the owner's right
            // vector, 1.5 units apart.
            for (int i = -summonOffesetId; i < generateNum - summonOffesetId; i++)
            {
                Vector3 curSummonPos = summonPoint + right * i * offset;
                GameObject go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SPIDER_SUMMON_EFFECT, curSummonPos,
                    Quaternion.identity);
                effcts.Add(go);

                GameObject bossObj = SummonManager.Instance.Summon("spider", curSummonPos, _enemyModel.transform.rotation);
                EnemyModel bossModel = bossObj.GetComponent<EnemyModel>();

                // A spawned object without an EnemyModel keeps its effect but gets none of the
                // setup below.
                if (bossModel == null) continue;
                bossModel.enemy_type = (ObscuredInt)32;
                bossModel.RobotData = new RobotData();
                bossModel.enemy_HP = (ObscuredFloat)100;
                bossModel.Enemy_CurrentHp = bossModel.enemy_HP;
                bossModel.Loaded = (ObscuredBool)true;
                bossModel.Enemy_speed = (ObscuredFloat) 5;
                bossModel.enemyAI_ID = this._enemyModel.enemyAI_ID;
                bossModel.WeaponData = new WeaponData();
                bossModel.SetEnemyBehavior();

                bossModel.Animator.runtimeAnimatorController =
                    AnimatorCommon.Instance.GetAnimator(bossModel.enemy_type);
                bossModel.Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                bossModel.Animator.gameObject.SetActive(true);
                bossModel.m_isUpdate = (ObscuredBool)true;
                bossModel.EnemyDead = (ObscuredBool) false;
                bossModel.BehaviorTree.EnableBehavior();
            }

            // The closure captures the local effcts list, so only effects from this call are
            // removed after one second.
            TimerUtil.In(1, () =>
            {
                for (int i = 0; i < effcts.Count; i++)
                {
                    ResoucesLoading.Instance.Remove(effcts[i].transform);
                }
            });
        }
    }
}
