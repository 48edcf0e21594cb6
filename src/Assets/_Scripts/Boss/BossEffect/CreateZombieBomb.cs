/*
 * Spawns a zombie bomb and the ground warning that comes before it. CreateWarning alerts the
 * player and places a green marker below the target. CreateBomb spawns the bomb, fills an
 * ItemUseData from the enemy's bomb skill, removes the stored warning and sends the data to the
 * bomb through a targeted event. m_effect is shared between the two, so the warning must exist
 * before CreateBomb for it to be removed.
 */
using UnityEngine;
using System.Collections.Generic;
using static ItemUseData;

public class CreateZombieBomb : MonoBehaviour {
    public struct BombInfo
    {
        public string m_ID;
        public Vector3 m_target;
        public float m_attackValue; 
    }
    GameObject m_effect;
    public string BombResource = "ZombieBomb";
    public  void CreateBomb(object _arg)
    {
        // The argument must be a boxed BombInfo, or this cast throws.
        BombInfo _value= (BombInfo)_arg;
        GameObject effobj = ResoucesLoading.Instance.Instantiate(BombResource, _value.m_target, Quaternion.identity);
        ItemUseData data = new ItemUseData();
        // Scans skill_1 to skill_5 and stops at the first skill whose skill_type is ZombieBomb or
        // DogPoison. If none matches, Item_ID stays "-1" for the lookups below.
        for(int i = 1;i <= 5; ++i)
        {
            data.Item_ID = enemyAI.Instance().getById(_value.m_ID, "skill_" + i);
            if (boss_skill.Instance().getIntById(data.Item_ID, "skill_type") == (int)JsonTool.OrderBattle.ZombieBomb
                || boss_skill.Instance().getIntById(data.Item_ID, "skill_type") == (int)JsonTool.OrderBattle.DogPoison)
            {
                break;
            }
            else
            {
				data.Item_ID = "-1";
            }
        }
		data.Shot_gap = boss_skill.Instance().getFloatById(data.Item_ID, "param_6");
		data.Shot_time = boss_skill.Instance().getFloatById(data.Item_ID, "param_5");
		data.Item_range = boss_skill.Instance().getFloatById(data.Item_ID, "param_2");
		// Enemy 124 uses the caller's attack value. Other enemies take both bounds from param_4,
		// so lower equals upper either way.
		if(_value.m_ID=="124"){
			data.Item_damage_lower = _value.m_attackValue;
			data.Item_damage_upper = _value.m_attackValue;
		}else{
			data.Item_damage_lower = boss_skill.Instance().getFloatById(data.Item_ID, "param_4");
			data.Item_damage_upper = boss_skill.Instance().getFloatById(data.Item_ID, "param_4");
		}
        data.Item_type = ItemType.ZombieExplosion;

        DestroyWarning();

        vp_TargetEvent<Vector3, DamageInfo.DamageType, ItemUseData>.Send(effobj.gameObject, EventName.ZOMBIEEXPLOSION_CREATE, _value.m_target, DamageInfo.DamageType.ZombieExplosion, data, vp_TargetEventOptions.DontRequireReceiver);
    }

    public void CreateWarning(Vector3 target)
    {
        if (GlobalLevelData.Instance.IsPve())
        {
            // In PvE the alert goes out once for each cover point within 2.5 of the target that is
            // owned by Player. Other modes always send it once.
            List<CoversManager.CoverPointEntry> coversPoint = CoversManager.Instance.GetNearbyCover(target, 2.5f);

            for (int i = 0; i < coversPoint.Count; i++)
            {
                List<string> Owners = coversPoint[i].GetOwners();
                if (Owners.Contains("Player"))
                {
                    vp_GlobalEvent.Send(EventName.ZOMBIEBOME);
                }
            }
        }
        else
        {
            vp_GlobalEvent.Send(EventName.ZOMBIEBOME);
        }
        
        m_effect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_GREEN);
        // The marker sits 0.5 below the target point.
        m_effect.transform.position = target + new Vector3(0, -0.5f, 0);
		m_effect.SetActive(true);
    }


    void DestroyWarning()
    {
        if (m_effect != null)
        {
            ResoucesLoading.Instance.Remove(m_effect.transform);
        }
    }

}
