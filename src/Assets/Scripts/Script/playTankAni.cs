/*
 * Trigger-driven tank explosion. A collider entering plays the object's animation, and after
 * m_dtime seconds DestroyG spawns an explosion effect at the tank's pose. DestroyG then plays the
 * bomb sound on the effect and schedules the effect's destruction two seconds later. Boom becomes
 * true only when the explosion fires.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayTankAni : MonoBehaviour
{
    private bool m_boom = false;

    public bool Boom
    {
        get
        {
            return m_boom;
        }
        set
        {
            m_boom = value;
        }
    }

    [SerializeField]
    private float m_dtime = 3.3f;

    void Awake()
    {

    }
    void PlayAni1()
    {
        gameObject.GetComponent<Animation>().Play();
        TimerUtil.In(m_dtime, DestroyG);
    }
    void DestroyG()
    {
        GameObject go = Resources.Load("effect/ef_tanke_baoza") as GameObject;
        GameObject gg = Instantiate(go) as GameObject;
        gg.transform.position = transform.position;
        gg.transform.rotation = transform.rotation;
        // The spawned effect is passed as the timer argument so DestroyE can destroy that exact
        // instance.
        TimerUtil.In(2, DestroyE, gg);
        AudioMusicManager.PlayEffectByID("fight_bomb", gg.audio, 0, false, false);

        // Set after the effect spawns; from then on OnTriggerEnter here and PlayTankAni1 treat the
        // tank as exploded.
        m_boom = true;
    }

    void DestroyE(object o)
    {
        GameObject go = o as GameObject;
        Destroy(go);
    }


    void Destory()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (!m_boom)
        {
           
            PlayAni1();
        }
    }
}
