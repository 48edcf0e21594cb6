using UnityEngine;

// Trail of a thrown grenade: shown while it flies, hidden when held or exploded.
public class GrenadesTail : MonoBehaviour
{
    public void Fire(bool _fire)
    {
        gameObject.SetActive(_fire);
    }
}
