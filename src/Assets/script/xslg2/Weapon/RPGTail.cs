using UnityEngine;

// Trail of a rocket or shrapnel: active only while the projectile flies.
public class RPGTail : MonoBehaviour
{
    public void SetActivity(bool _active)
    {
        gameObject.SetActive(_active);
    }
}
