/*
 * Each time this object is enabled and m_son is set, it plays the UI_button sound and shows the
 * diamond goods scroll. When the guide start type is 36 or 37, it first shows the shield panel on
 * the Code object's MainSceneControl.
 */
using UnityEngine;

public class UIDiscountShop : MonoBehaviour {

    public GoodScollManager m_son;
    void OnEnable()
    {
        HHHH();
    }


    void HHHH()
    {
        if (m_son!=null)
        {
            if (GuideManager.Instance().getCurrStartType() == 36 || GuideManager.Instance().getCurrStartType() == 37)
            {
                GameObject.Find("Code").GetComponent<MainSceneControl>().ShowShieldPanel(1f);
            }
            AudioMusicManager.PlayEffectByID("UI_button");
            m_son.ShowCurrentScoll(GameDefine.EN_GoodType.GoodDiamond);
        }
    }
}
