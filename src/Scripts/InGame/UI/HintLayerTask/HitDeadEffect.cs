/*
 * Plays the "KillOne" sound effect each time ENEMYDEAD_SHOW2 is raised; the enemy, head and count
 * arguments are not used.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HitDeadEffect : MonoBehaviour {
    void Awake()
    {
        vp_GlobalEvent<EnemyModel, int, int>.Register(EventName.ENEMYDEAD_SHOW2, PlayAudio);
    }

    void PlayAudio(EnemyModel model, int head, int count)
    {
        AudioMusicManager.PlayEffectByID("KillOne", audio);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<EnemyModel, int, int>.Unregister(EventName.ENEMYDEAD_SHOW2, PlayAudio);
    }
}
