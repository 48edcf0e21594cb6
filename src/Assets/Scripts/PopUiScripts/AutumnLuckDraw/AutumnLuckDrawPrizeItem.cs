/*
 * Fills one prize slot of the lucky-draw wheel with an icon and a caption. The board calls zAwake
 * on each slot to cache its child Image and Text, then calls mReset with a prize record. mReset
 * picks the sprite source and the scale from the prize's object type. mReset relies on those
 * cached references, so zAwake must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutumnLuckDrawPrizeItem : MonoBehaviour
{

    /// <summary>
    /// Stays null until init runs. zAwake compares it with transform, so the child lookups happen
    /// only on the first call and later calls do nothing.
    /// </summary>
    private Transform _transform;

    int m_Id;
    #region UI
    private Image m_imageI;
    private Text m_textT;
    #endregion
    #region Data
    #endregion

    #region  Init
    public void zAwake(int i)
    {
        if (_transform != transform)
        {
            m_Id = i;
            init();
            executeInit();
            RegisterAllMessages();
        }
    }
    void OnDisable()
    {
    }
    void OnDestroy()
    {
        UnregisterAllMessages();
    }

    private void init()
    {
        _transform = transform;
        // Expects children named Image and Text directly under this object.
        m_imageI = _transform.Find("Image").GetComponent(typeof(Image)) as Image;
        m_textT = _transform.Find("Text").GetComponent(typeof(Text)) as Text;
    }

    private void RegisterAllMessages()
    {
    }
    private void UnregisterAllMessages()
    {
    }
    #endregion
    #region   Reset

    private void executeInit()
    {
    }
    #endregion

    /// <summary>
    /// Each branch sets the sprite, calls SetNativeSize, then applies a scale for that type, so
    /// icons of different native sizes come out close in size. Weapons use 0.4, diamond and gold
    /// 0.6, real-goods prizes 0.8, and every other type 0.7.
    /// </summary>
    public void mReset(AutumnLuckDarwMag.AutumnDrawObjectInfo _DrawObjctInfo)
    {
        if (_DrawObjctInfo.objectInfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
        {
            m_imageI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(_DrawObjctInfo.objectInfo.objectId);
            m_imageI.SetNativeSize();
            m_imageI.transform.localScale = Vector3.one * 0.4f;
            m_textT.text = string.Format("{0}", _DrawObjctInfo.goodsName);
        }
        else if (_DrawObjctInfo.objectInfo.objectType == GameDefine.EN_ObjectType.ObjectDiamond)
        {
            m_imageI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
            m_imageI.SetNativeSize();
            m_imageI.transform.localScale = Vector3.one * 0.6f;
            m_textT.text = string.Format("{0}", _DrawObjctInfo.goodsName);
        }
        else if (_DrawObjctInfo.objectInfo.objectType == GameDefine.EN_ObjectType.ObjectGold)
        {
            m_imageI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
            m_imageI.SetNativeSize();
            m_imageI.transform.localScale = Vector3.one * 0.6f;
            m_textT.text = string.Format("{0}", _DrawObjctInfo.goodsName);
        }
        else if (_DrawObjctInfo.objectInfo.objectType == GameDefine.EN_ObjectType.ObjectTrueThing)
        {
            m_imageI.sprite = IconManager.Instance.GetSpriteOfTruthAwardName(_DrawObjctInfo.objectInfo.objectId);
            m_imageI.SetNativeSize();
            m_imageI.transform.localScale = Vector3.one * 0.8f;
            // Only real-goods prizes show a quantity in the caption. For example, a goodsName
            // followed by objectNum 2 gives the caption name*2.
            m_textT.text = string.Format("{0}*{1}", _DrawObjctInfo.goodsName, _DrawObjctInfo.objectInfo.objectNum);
        }
        else
        {
            m_imageI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(_DrawObjctInfo.objectInfo.objectId);
            m_imageI.SetNativeSize();
            m_imageI.transform.localScale = Vector3.one * 0.7f;
            m_textT.text = string.Format("{0}", _DrawObjctInfo.goodsName);
        }
    }
}
