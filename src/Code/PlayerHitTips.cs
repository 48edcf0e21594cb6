/*
 * Turns an enemy hit on the player into one of five directional hit markers. The marker is chosen
 * by how far left or right of the camera's view the enemy stands.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHitTips : MonoBehaviour
{
    Transform cameraTrans;

    PlayerHitEffect leftOneEffect;
    PlayerHitEffect leftTwoEffect;
    PlayerHitEffect middleEffect;
    PlayerHitEffect rightOneEffect;
    PlayerHitEffect rightTwoEffect;

    // Use this for initialization
    void Start()
    {
        vp_GlobalEvent<GameObject>.Register(EventName.ENEMYHITPLAYER, EnemyHitPlayerEvent);
        cameraTrans = GameObject.Find("Main Camera").transform;
        leftOneEffect = GameObject.Find("leftOneTips").GetComponent<PlayerHitEffect>();
        leftTwoEffect = GameObject.Find("leftTwoTips").GetComponent<PlayerHitEffect>();
        middleEffect = GameObject.Find("middleTips").GetComponent<PlayerHitEffect>();
        rightOneEffect = GameObject.Find("rightOneTips").GetComponent<PlayerHitEffect>();
        rightTwoEffect = GameObject.Find("rightTwoTips").GetComponent<PlayerHitEffect>();
    }

    protected virtual void OnDestroy()
    {
        vp_GlobalEvent<GameObject>.Unregister(EventName.ENEMYHITPLAYER, EnemyHitPlayerEvent);
    }

    private void EnemyHitPlayerEvent(GameObject enemy)
    {
        Ray ray = new Ray(cameraTrans.position, cameraTrans.forward);
        // The point 200 units ahead only fixes a direction. After normalizing, this is simply the
        // camera's backward vector.
        Vector3 cameraDirctionNormal = (cameraTrans.position - ray.GetPoint(200)).normalized;
        Vector3 hitCamera = (cameraTrans.position - enemy.transform.position).normalized;
        // For a level camera, the cross product's y is the sine of the horizontal angle to the
        // enemy. An enemy straight to the right gives +1, and one straight ahead or directly
        // behind gives 0.
        Vector3 vc3 = Vector3.Cross(cameraDirctionNormal, hitCamera);


        // The thresholds 0.3 and 0.7 split the view at about 17 and 44 degrees on each side.
        if (vc3.y < -0.7)
        {
            leftTwoEffect.showHitEffect();
        }
        else if (vc3.y < -0.3)
        {
            leftOneEffect.showHitEffect();
        }
        else if (vc3.y < 0.3)
        {
            middleEffect.showHitEffect();
        }
        else if (vc3.y < 0.7)
        {
            rightOneEffect.showHitEffect();
        }
        else
        {
            rightTwoEffect.showHitEffect();
        }
    }
}
