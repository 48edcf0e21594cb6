/*
 * Sets up and tears down a summoned small spider enemy. Awake collects child components and maps
 * the Enemy- and People-layer colliders to this object in ColliderCache. It also sets HP to 100,
 * makes every rigidbody kinematic, registers the hit-effect handler, and adds DropHand and
 * EnemyFactor. InitEnemy must follow to load data, add HitHand and attach the behavior tree chosen
 * by enemy type. BasicDead stops navigation and animation, makes the rigidbodies physical, removes
 * NextTarget from the global "m_allNextTarget" list and destroys this component.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using NS_AI;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Random = System.Random;

public class SummonSpiderController : MonoBehaviour
{
    private Animator m_animator;
    protected AudioSource m_Audio;
    private Rigidbody[] m_rigibodys;
    public int m_oldBornTime = -1;
    /// <summary>
    /// BasicDead removes this value from the global "m_allNextTarget" list; List.Remove drops only
    /// the first equal entry.
    /// </summary>
    private Vector3 m_nextTarget;
    private HitPoint m_hitPoint;
    private BodyPoint[] m_bodyPoint;
    public BodyPoint[] m_bodys;
    private BehaviorTree m_behaviorTree;
    private NavMeshAgent m_navMeshAgent;
    private float m_delayActive;
    private GameObject m_ef_expolsion;
    public Transform m_namep;
    public bool m_isUpdate = false;
    public float m_allTime = 0;
    public SummonSpiderModel DataModel { get; set; }

    public Animator Animator
    {
        get { return m_animator; }
        set { m_animator = value; }
    }

    public AudioSource Audio
    {
        get { return m_Audio; }
    }

    public Vector3 NextTarget
    {
        get { return m_nextTarget; }
        set { m_nextTarget = value; }
    }

    public HitPoint HitPoint
    {
        get { return m_hitPoint; }
    }

    public BodyPoint[] BodyPoint
    {
        get { return m_bodyPoint; }
        set { m_bodyPoint = value; }
    }

    public BehaviorTree BehaviorTree
    {
        get { return m_behaviorTree; }
        set { m_behaviorTree = value; }
    }

    public NavMeshAgent NavMeshAgent
    {
        get { return m_navMeshAgent; }
        set { m_navMeshAgent = value; }
    }

    public float DelayActive
    {
        get { return m_delayActive; }
        set { m_delayActive = value; }
    }


    void Awake()
    {
        DataModel = GetComponent<SummonSpiderModel>();

        Collider[] colliders = GetComponentsInChildren<Collider>(true);
        for (int i = 0; i < colliders.Length; ++i)
        {
            int layer = colliders[i].gameObject.layer;
            if (layer == Layers.Enemy || layer == Layers.People)
            {
                // Lets hit colliders on these layers be resolved back to the spider's root object.
                ColliderCache.Instance.Add(colliders[i].gameObject, gameObject);
            }
        }

        m_Audio = GetComponent<AudioSource>();
        m_hitPoint = GetComponentInChildren<HitPoint>();
        m_bodyPoint = GetComponentsInChildren<BodyPoint>();


        m_animator = GetComponentInChildren<Animator>();
        // The animator starts disabled, and Stop disables it again.
        m_animator.enabled = false;

        m_navMeshAgent = GetComponent<NavMeshAgent>();
        m_behaviorTree = GetComponent<BehaviorTree>();
        m_bodys = GetComponentsInChildren<BodyPoint>();
        gameObject.layer = Layers.Enemy;
        // Sets both max and current HP; the Enemy_CurrentHp setter sends CHANGEENEMYHP.
        DataModel.enemy_HP = 100;
        DataModel.Enemy_CurrentHp = 100;

        m_rigibodys = GetComponentsInChildren<Rigidbody>();

        for (int i = 0; i < m_rigibodys.Length; i++)
        {
            // Kept kinematic while alive; BasicDead switches them back to physical.
            m_rigibodys[i].isKinematic = true;
        }

        vp_TargetEvent<Transform>.Register(gameObject, EventName.ENEMY_HIT_EFFECT, HitEffect);
        gameObject.AddComponent<DropHand>();
        gameObject.AddComponent<EnemyFactor>();

    }

    protected void OnDestroy()
    {
        vp_TargetEvent<Transform>.Unregister(gameObject, EventName.ENEMY_HIT_EFFECT, HitEffect);

    }

    public void InitEnemy(string enemyId)
    {
        DataModel.InitData(enemyId);
        gameObject.AddComponent<HitHand>();
        InitBt(DataModel.EnemyType);
    }


    void HitEffect(Transform hit)
    {
        GameObject efHitEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_JIANGSHI,
            hit.position, hit.rotation);
        // Parenting the effect to the hit transform keeps it attached as that part moves; the
        // part's own renderer is then hidden.
        efHitEffect.transform.parent = hit;
        DecalManager.Instance.AddEffect(efHitEffect);

        hit.renderer.enabled = false;
    }

    private void InitBt(EnemyModel.E_ENEMY_TYPE enemyType)
    {
        m_behaviorTree.ExternalBehavior = AIBehaviorTreeCache.Instance.Get((int)enemyType);
        // Enabled then disabled straight away, so the assigned tree is left stopped until
        // something enables it again.
        m_behaviorTree.EnableBehavior();
        m_behaviorTree.DisableBehavior();
    }

    public void Stop()
    {
        m_navMeshAgent.enabled = false;
        m_animator.enabled = false;
    }

    public void SelfDead()
    {
        bool killed = false;
        // Runs the same teardown path as a kill.
        BasicDead(killed);
    }

    public void BasicDead(bool killed = true)
    {
        Stop();
        PlayDeadVoice();

        for (int i = 0; i < m_rigibodys.Length; i++)
        {
            Rigidbody rigidbody = m_rigibodys[i];
            rigidbody.isKinematic = false;
        }

        SharedVec3List list = GlobalVariables.Instance.GetVariable("m_allNextTarget") as SharedVec3List;
        list.Value.Remove(NextTarget);
            
        // Destroys only this controller component; the GameObject and its now-physical rigidbodies
        // remain.
        Destroy(this);
    }

    public void Dead(int iscrit, DamageInfo damage)
    {
        // Only sets the tree variable "m_aiState" to 4; it does not call BasicDead itself.
        BehaviorTree.SetVariableValue("m_aiState", 4);
            
    }

    void PlayDeadVoice()
    {
    }

    public void Attack()
    {

    }
}
