using UnityEngine;

public class CrossHairSight : MonoBehaviour
{
    public float m_maxDistance = 100f;

    private bool m_aimAssist = true;
    private bool m_isFloor;

    // 横向滑动时, 向左开启辅助瞄准, 向右关闭
    public void aimAssist(bool isOn)
    {
        m_aimAssist = isOn;
    }

    public Vector3 GetSightPoint()
    {
        Ray ray = new Ray(transform.position, transform.forward);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, m_maxDistance, Layers.Mask.BulletBlockers))
        {
            m_isFloor = hit.collider != null && hit.collider.gameObject.layer == Layers.Floor;
            return hit.point;
        }
        m_isFloor = false;
        return ray.GetPoint(m_maxDistance);
    }

    public bool IsFloor()
    {
        GetSightPoint();
        return m_isFloor;
    }
}
