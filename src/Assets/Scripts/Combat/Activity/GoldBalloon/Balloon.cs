/*
 * Moves the balloon straight up at m_speed units per second and removes it once its y reaches
 * m_height. Initialize must be called first; while both values are still zero it does not rise.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
    private Transform trans;

    private float m_speed;

    private float m_height;

    public Balloon()
    {
    }

    private void Awake()
    {
        this.trans = base.transform;
    }

    public void Initialize(float _speed, float _height)
    {
        this.m_speed = _speed;
        this.m_height = _height;
    }

    private void Update()
    {
        this.trans.position = new Vector3(this.trans.position.x, this.trans.position.y + this.m_speed * Time.deltaTime, this.trans.position.z);
        if (this.trans.position.y >= this.m_height)
        {
            ResoucesLoading.Instance.Remove(base.transform);
        }
    }
}
