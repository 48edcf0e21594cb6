/*
 * Explosion effect that activates itself on Init and removes itself through ResoucesLoading two
 * seconds later.
 */
using UnityEngine;

public class BallonExplosion : MonoBehaviour
{
    public BallonExplosion()
    {
    }

    public void Init()
    {
        base.gameObject.SetActive(true);
        TimerUtil.In(2f, new TimerUtil.Callback(this.RemoveSelf));
    }

    private void RemoveSelf()
    {
        ResoucesLoading.Instance.Remove(base.gameObject.transform);
    }
}
