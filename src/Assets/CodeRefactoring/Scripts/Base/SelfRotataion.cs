/*
 * Puts this object at local x = -12 and gives it a uniform scale chosen by the currently selected
 * weapon index. The scale is recomputed whenever WEAPONUIREFRESH is raised, until the object is
 * destroyed.
 */
using UnityEngine;

public class SelfRotataion : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.localPosition = new Vector3(-12, transform.localPosition.y, transform.localPosition.z);
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
        SetUiWeaponScale();
	}
	
	void Update () {
	}

    public void SetUiWeaponScale()
    {
        // Indices with no case keep the previous scale. For example, Tianlong gives 9 on every
        // axis.
        switch (WeaponDataManager.instance.m_currentDataIndex)
        {
            case (int)WeaponType.Tianlong:
                transform.localScale = new Vector3(9,9,9);
                break;
            case (int)WeaponType.Zhuoyuan:
            case (int)WeaponType.Penjiguang:
                transform.localScale = new Vector3(8, 8, 8);
                break;
            case (int)WeaponType.Biandanqiang:
            case (int)WeaponType.Duojizhanshotgun:
            case (int)WeaponType.Rentiqiang:
                transform.localScale = new Vector3(6, 6, 6);
                break;
            case (int)WeaponType.Yaoskar:
            case (int)WeaponType.Yongfenshenjideqiang:
            case (int)WeaponType.Yuxin:
                transform.localScale = new Vector3(7, 7, 7);
                break;
        }
    }

    void OnDestroy()
    {
        // Removes the handler registered in Start, so the global event no longer calls into this
        // destroyed component.
        vp_GlobalEvent.Unregister(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }
}
