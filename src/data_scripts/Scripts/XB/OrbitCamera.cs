using UnityEngine;

// 镜头动画根节点: 按名字播放/停止镜头动画
public class OrbitCamera : MonoBehaviour
{
    private Animation m_animation;
    private string m_enemyId;

    void Awake()
    {
        m_animation = GetComponentInChildren<Animation>();
    }

    public void PlayAni(string name, string enemyid)
    {
        m_enemyId = enemyid;
        if (m_animation != null)
        {
            m_animation.Play(name);
        }
    }

    public void StopAni()
    {
        if (m_animation != null)
        {
            m_animation.Stop();
        }
        Destroy(gameObject);
    }
}
