/*
 * Shows one prize slot. It caches the icon image and name text once, then mReset fills them from a
 * jackpot entry's picture ID and name. mReset calls init itself, so it works even when called
 * before Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using pvp;

public class NextLuckyItem : MonoBehaviour
{

    //-------------------------
    //组件变量
    //-------------------------
    private Transform _transform;
    private Image m_iocI;
    private Image m_bgI;
    private Text m_nameT;

    #region Unity回调方法

    void Awake()
    {
        init();
    }

    void OnDestroy()
    {
    }
    #endregion

    #region 方法

    #region 初始化方法
    private void init()
    {
        // The _transform check makes init run its lookups only once, whether Awake or mReset calls
        // it first.
        if (!_transform)
        {
            _transform = transform;
            m_iocI = _transform.Find("Ioc").GetComponent(typeof(Image)) as Image;
            m_iocI.SetNativeSize();
            m_nameT = _transform.Find("Name").GetComponent(typeof(Text)) as Text;
        }
    }

    #endregion

    public void mReset(JackpotGoodsInfo _info)
    {
        init();

        m_iocI.sprite = IconManager.Instance.GetSpriteByImgName(_info.pic_id);
        m_nameT.text = _info.goods_name;
    }
    #endregion


}
