/*
 * Builds the two heal points when the CREATE_HEAL_POINT global event arrives. The handler is
 * registered in Awake and removed in OnDestroy, so the event never reaches a destroyed manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealPointMgr : MonoBehaviour {

    public HealPointMgr()
    {

    }

    void Awake()
    {
        vp_GlobalEvent.Register(EventName.CREATE_HEAL_POINT, Create);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.CREATE_HEAL_POINT, Create);
    }

    void Create()
    {
        List<CoversManager.CoverPointEntry> playerCoverList = CoversManager.Instance.GetCoverList(EnemyModel.E_TEAM.Player);
        List<CoversManager.CoverPointEntry> enemyCoverList = CoversManager.Instance.GetCoverList(EnemyModel.E_TEAM.Enemy);
        // One index, taken from row "1" of the pvp_level table, selects the cover in both the
        // player and the enemy cover lists. It must therefore be valid for both lists.
        int coversId = pvp_level.Instance().getIntById("1", "heal_point");
        // Subtracting the backward vector moves the heal point 0.8 units along the cover target's
        // forward direction.
        Vector3 playerHealPointPos = playerCoverList[coversId].healPoint.pos - playerCoverList[coversId].targetTransform.rotation * Vector3.back * 0.8f;
        Vector3 enemyHealPointPos = enemyCoverList[coversId].healPoint.pos - enemyCoverList[coversId].targetTransform.rotation * Vector3.back * 0.8f;

        Object healPointPrefab = Resources.Load("effect/ef_healPoint");
        if (healPointPrefab == null)
        {
            Debugger.LogError("can not find the healPointPrefab");
        }
        GameObject newHealPoint1 = Instantiate(healPointPrefab, playerHealPointPos, Quaternion.identity) as GameObject;
        // Each heal point is parented to its cover with its local rotation reset, so it follows
        // the cover's orientation.
        newHealPoint1.transform.SetParent(playerCoverList[coversId].centerPoint.cover.transform);
        newHealPoint1.transform.localRotation = Quaternion.identity;

        GameObject newHealPoint2 = Instantiate(healPointPrefab, enemyHealPointPos, Quaternion.identity) as GameObject;
        newHealPoint2.transform.SetParent(enemyCoverList[coversId].centerPoint.cover.transform);
        newHealPoint2.transform.localRotation = Quaternion.identity;
    }
}
