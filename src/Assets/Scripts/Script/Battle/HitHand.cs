/*
 * Enemy-side handler for two target events. A player hit spawns a floating damage number near the
 * hit point and forwards the crit type to BehaviorUtil.HitHand. An HP change updates the boss
 * health bar when the enemy is a boss. The damage label is scaled with camera distance, coloured
 * by hit type, and drifted along a short random path while it fades in and out; after one second
 * it is returned to ResoucesLoading. Handlers are registered in Awake and unregistered in
 * OnDestroy.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using NS_AI;
using DG.Tweening;
using UnityEngine.UI;

// vp_event procession
public class HitHand : MonoBehaviour
{
    private EnemyModel m_model;
    /// <summary>
    /// Hit-type codes compared against the event's iscrit value; any value of RED or higher shows
    /// red.
    /// </summary>
    private int WHITE = 0;
    private int ORANGE = 1;
    private int RED = 2;
    private Transform m_joyRoot;
    void Awake()
    {
        m_model = GetComponent<EnemyModel>();
        vp_TargetEvent<int, float, Vector3>.Register(gameObject, EventName.PLAYERHITENEMY, Hit);
        vp_TargetEvent<float>.Register(gameObject, EventName.CHANGEENEMYHP, ChangeHp);
    }

    private void ChangeHp(float hp)
    {
        if (m_model.IsBoss())
        {
            BattleUIManager.Instance.BossUIMgr.KingBlood.Cur = hp;
            BattleUIManager.Instance.BossUIMgr.KingBlood.Cur = hp;
        }
  
    }

    void Hit(int iscrit, float damageF, Vector3 target)
    {
        ShowEnemyBlood(iscrit, damageF, target);
        BehaviorUtil.HitHand(m_model, iscrit);
    }

    void ShowEnemyBlood(int type, float damage, Vector3 target)
    {
        GameObject enemy_Blood = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMY_BLOOD);

        float distance = Mathf.Abs(Vector3.Distance(this.transform.position, Camera.main.transform.position));

        // Scale grows linearly with camera distance so the label keeps a similar on-screen size; a
        // distance of 20 gives 0.5.
        enemy_Blood.transform.localScale = new Vector3(distance / 40f, distance / 40f, 1);
        InitPosition(enemy_Blood, type, damage, target);
    }

    protected void InitPosition(GameObject blood, int type, float damage, Vector3 target)
    {
        // 血坐标系，自己
        Vector3 forward = Camera.main.transform.position;

        Vector3 normalizedPos = (forward - target).normalized;

        // Places the label one unit from the hit point toward the camera, so it sits in front of
        // the enemy's surface.
        blood.transform.position = target + normalizedPos * 1.0f;

        Transform tran = blood.transform.FindChild("Blood");
        Text text = tran.GetComponent<Text>();
        text.text = string.Format("{0}{1}", string.Empty, (int)damage);
        if (type == WHITE)
        {
            // Every colour starts with alpha 0, and the fade sequence below makes it visible.
            text.color = new Color(1f, 1f, 1f, 0f);
        }
        else if (type == ORANGE)
        {
            text.color = new Color(0.9764706f, 0.5647059f, 0f, 0f);
        }
        else if (type >= RED)
        {
            text.color = new Color(1, 0, 0, 0f);
        }

        float duration = 1.0f;
        blood.transform.LookAt(Camera.main.transform.position);

        float sign = Random.Range(0.0f, 1.0f);
        // h is +1 or -1 at random, which mirrors the whole drift path left or right.
        int h = sign > 0.5 ? 1 : -1;
        Vector3[] targetArr = new Vector3[3];
        // Path points are offsets in the label's rotated space after LookAt, so the drift is
        // sideways relative to the camera: first up 0.2, then out to 0.5–0.8 and slightly down.
        targetArr[0] = blood.transform.position + blood.transform.rotation * new Vector3(0, 0, 0);
        targetArr[1] = blood.transform.position + blood.transform.rotation * new Vector3(Random.Range(0.2f, 0.5f) * h, 0.2f, 0);
        targetArr[2] = blood.transform.position + blood.transform.rotation * new Vector3(Random.Range(0.5f, 0.8f) * h, Random.Range(-0.2f, 0.0f), 0);

        blood.transform.DOPath(targetArr, duration, PathType.Linear, PathMode.Full3D, 10);

        // Fades in over 0.2 s, holds for 0.3 s, then fades out over 0.5 s. That totals 1 s,
        // matching the path duration and the removal timer.
        DOTween.Sequence()
            .Append(text.DOFade(1, 0.2f))
            .Append(text.DOFade(1, 0.3f))
            .Append(text.DOFade(0, 0.5f));


        TimerUtil.In(1f, Disapear, blood.transform);
    }


    void Disapear(object o)
    {
        ResoucesLoading.Instance.Remove((Transform)o);
    }

    protected void OnDestroy()
    {
        vp_TargetEvent<int, float, Vector3>.Unregister(gameObject, EventName.PLAYERHITENEMY, Hit);
        vp_TargetEvent<float>.Unregister(gameObject, EventName.CHANGEENEMYHP, ChangeHp);
    }
}
