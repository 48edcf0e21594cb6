/*
 * Holds the max HP for a group of cover pieces and refills them on each NEWLEVEL event. It reads
 * the value from the current level's config, chosen by the parent's name. It then reactivates
 * every BlindageDamage below it, inactive ones included, and resets their HP.
 */
using UnityEngine;

public class BlindageHP : MonoBehaviour {

    [SerializeField]
    float m_maxHp;

    public float MaxHp {
        get {
            return m_maxHp;
        }
        set {
            m_maxHp = value;
        }
    }
    void Awake() {
        vp_GlobalEvent.Register(EventName.NEWLEVEL, ResetBlidage);
    }

    void ResetBlidage() {
        string name = transform.parent.name;
        CSVReader levelCsv = GlobalLevelData.Instance.GetLevelConfigData();
        string configId = EnemyBornManager.Instance.GetLevelConfigId();
        // A parent named barrier or barrierAI uses the player value, and blindage uses the enemy
        // value. Any other name keeps the serialized m_maxHp.
        if (name.Equals("barrier") || name.Equals("barrierAI")) {
            m_maxHp = levelCsv.getFloatById(configId, "player_blindageHP");
        }
        else if (name.Equals("blindage")) {
            m_maxHp = levelCsv.getFloatById(configId, "enemy_blindageHP");
        }

        BlindageDamage[] damages = transform.GetComponentsInChildren<BlindageDamage>(true);
        for (int i = 0; i < damages.Length; i++) {
            damages[i].gameObject.SetActive(true);
            damages[i].CurrentHp = m_maxHp;
            damages[i].MaxHp = m_maxHp;
        }
    }

    void OnDestroy() {
        vp_GlobalEvent.Unregister(EventName.NEWLEVEL, ResetBlidage);
    }
}
