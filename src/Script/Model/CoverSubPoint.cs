using UnityEngine;

/// <summary>
/// 掩体下的子点，同一时间只给一个角色使用
/// </summary>
public class CoverSubPoint
{
    public int id;
    public Vector3 pos;
    public Quaternion rota = Quaternion.identity;
    public bool isAvailable = true;
    public string ownerId = string.Empty;
    public SceneCover cover;
}
