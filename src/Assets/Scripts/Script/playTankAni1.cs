/*
 * Plays the "skin_qiaoqi" animation when a collider carrying a PlayTankAni that has not yet
 * exploded enters this trigger.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayTankAni1 : MonoBehaviour
{
    void Awake()
    {

    }
    void PlayAni1()
    {
        gameObject.GetComponent<Animation>().Play("skin_qiaoqi");
    }
    void Destory()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        PlayTankAni p = other.GetComponent<PlayTankAni>();
        if (p != null && !p.Boom)
        {
            PlayAni1();
        }
    }
}
