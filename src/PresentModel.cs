using UnityEngine;

public class PresentModel : MonoBehaviour
{
    /// <summary>
    /// 因货币不足弹出的礼包
    /// </summary>
    public static bool m_isDeficiency = false;

    public BuyManager.EN_KindType m_kindType;

    public static GameObject ShowAndCreate(BuyManager.EN_KindType type)
    {
        GameObject go = Object.Instantiate(Resources.Load("common/PresentModel")) as GameObject;
        if (go == null)
        {
            return null;
        }
        PresentModel model = go.GetComponent<PresentModel>();
        if (model == null)
        {
            model = go.AddComponent<PresentModel>();
        }
        model.m_kindType = type;
        return go;
    }

    public static string GetPosID(BuyManager.KindsInfo kindsInfo)
    {
        return m_isDeficiency ? SdkDataManager.pos_buZu : SdkDataManager.pos_default;
    }
}
