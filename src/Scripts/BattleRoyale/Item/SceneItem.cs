/*
 * A scene item removes itself when a Police-layer object touches it, or when the
 * SCENEITEMDESTROY_PVE1 global event fires. On each physics step until it is claimed, it checks a
 * 1.5-unit sphere for Police, Partner or Enemy colliders. The first hit sets a PveManager flag,
 * broadcasts typed destroy and create events that name the side that took it, and destroys the
 * item.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SceneItem : MonoBehaviour
{
    private bool isEnter;
    public SceneItem()
    {
    }

    private void Awake()
    {
        // Registering here and unregistering in OnDestroy keeps the global event from calling
        // DestroyItem on a destroyed object.
        vp_GlobalEvent.Register(EventName.SCENEITEMDESTROY_PVE1, DestroyItem);
    }

    private void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.SCENEITEMDESTROY_PVE1, DestroyItem);
    }

    private void DestroyItem()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layers.Police)
        {
            LogSystem.Logger.Log("Trigger");
            // The contact paths send string-named events with no arguments, unlike the typed
            // events sent from FixedUpdate.
            vp_GlobalEvent.Send("SceneItemDestroy");
            vp_GlobalEvent.Send("SceneItemCreate");
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == Layers.Police)
        {
            LogSystem.Logger.Log("Collision");
            vp_GlobalEvent.Send("SceneItemDestroy");
            vp_GlobalEvent.Send("SceneItemCreate");
            Destroy(gameObject);
        }
    }

    private void FixedUpdate()
    {
        if (!isEnter)
        {
            // Only the ray's origin is used, so the sphere is centered on the item and its facing
            // does not matter.
            Ray ray = new Ray(transform.position, transform.forward);
            // The mask sets three layer bits, so only Police, Enemy and Partner colliders are
            // returned, and the first matching hit ends the loop.
            foreach (
                Collider hit in
                    Physics.OverlapSphere(ray.origin, 1.5f,
                        (1 << Layers.Police) | (1 << Layers.Enemy) | (1 << Layers.Partner)))
            {
                if (hit.gameObject.layer == Layers.Police)
                {
                    // Destroy takes effect only after the current frame's updates, so this flag
                    // stops repeated events until the object is gone.
                    isEnter = true;
                    var enemyModel = new EnemyModel();
                    PveManager.Instance.m_ModeCreatPropItem = true;
                    vp_GlobalEvent<SceneItemManager.SceneItemOption, EnemyModel, bool>.Send(EventName.SCENEITEMDESTROY,
                        SceneItemManager.SceneItemOption.Player, enemyModel, true);
                    vp_GlobalEvent<SceneItemManager.SceneItemOption>.Send(EventName.SCENEITEMCREATE,
                        SceneItemManager.SceneItemOption.Player);
                    Destroy(gameObject);
                    break;
                }
                if (hit.gameObject.layer == Layers.Partner)
                {
                    // Partner hits pass the parent EnemyModel with false, yet still report the
                    // Player option, the same as Police hits.
                    var enemyModel = hit.gameObject.transform.GetComponentInParent<EnemyModel>();
                    isEnter = true;
                    PveManager.Instance.m_ModeCreatPropItem = true;
                    vp_GlobalEvent<SceneItemManager.SceneItemOption, EnemyModel, bool>.Send(EventName.SCENEITEMDESTROY,
                        SceneItemManager.SceneItemOption.Player, enemyModel, false);
                    vp_GlobalEvent<SceneItemManager.SceneItemOption>.Send(EventName.SCENEITEMCREATE,
                        SceneItemManager.SceneItemOption.Player);
                    Destroy(gameObject);
                    break;
                }
                if (hit.gameObject.layer == Layers.Enemy)
                {
                    // GetComponentInParent searches the hit object and its ancestors, and its
                    // result is passed on unchecked.
                    var enemyModel = hit.gameObject.transform.GetComponentInParent<EnemyModel>();
                    isEnter = true;
                    PveManager.Instance.m_ModeCreatPropItem = true;
                    vp_GlobalEvent<SceneItemManager.SceneItemOption, EnemyModel, bool>.Send(EventName.SCENEITEMDESTROY,
                        SceneItemManager.SceneItemOption.Enemy, enemyModel, false);
                    vp_GlobalEvent<SceneItemManager.SceneItemOption>.Send(EventName.SCENEITEMCREATE,
                        SceneItemManager.SceneItemOption.Enemy);
                    Destroy(gameObject);
                    break;
                }
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // The 0.5 radius is only an editor marker and is smaller than the 1.5 detection radius.
        Gizmos.DrawSphere(transform.position, 0.5f);
    }
}
