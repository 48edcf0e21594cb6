/*
 * Shows one day's reward in the sign-in grid. zAwake gives the item a zero-based day index and
 * finds its icon, labels and overlay children once. mReset then fills the icon and caption from an
 * ObjectInfo according to its type. Whether the day counts as already signed comes from
 * SummerhappyMag.GetlastSignNum, and setYetSignInByIndex can re-check this without redrawing.
 */
using UnityEngine;
using System.Collections.Generic;
using pvp;
using UnityEngine.UI;

public class SummerhappyItem : MonoBehaviour
{
    private Transform _transform;
    private Image m_iconI;
    private Image shade;
    private Image finish;
    private Text summerText;
    private Text summerName;
    private List<int> SummerSignArray = new List<int>();
    private List<GameDefine.ObjectInfo> m_InterimAward;
    private int id;

    public void zAwake(int i)
    {
        // init sets _transform, so later zAwake calls skip setup and keep the first id.
        if (_transform != transform)
        {
            id = i;
            init();
            executeinit();
        }
    }
    void init()
    {
        _transform = transform;
        m_iconI = _transform.Find("Ico").GetComponent(typeof(Image)) as Image;
        summerText = _transform.Find("day").GetComponent(typeof(Text)) as Text;
        summerName = _transform.Find("number").GetComponent(typeof(Text)) as Text;
        shade = _transform.Find("shade").gameObject.GetComponent(typeof(Image)) as Image;
        finish = _transform.Find("finish").gameObject.GetComponent(typeof(Image)) as Image;
    }
    void executeinit()
    {
        m_InterimAward = new List<GameDefine.ObjectInfo>();
        // The signed overlays start out showing until mReset decides.
        setYetSign(true);
    }

    public void mReset(GameDefine.ObjectInfo objInfo)
    {
        m_InterimAward.Clear();
        m_InterimAward.Add(objInfo);

        // id is zero-based, so item 0 is labelled as day 1.
        summerText.text = string.Format("第{0}天", id + 1);
        // Weapons take their name from the weapon config and are shrunk to 0.7 scale; diamonds and
        // gold use fixed sprites with their count; any other type is treated as an item and named
        // from the items table.
        if (objInfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)//武器
        {
            m_iconI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(objInfo.objectId);
            m_iconI.SetNativeSize();
            m_iconI.transform.localScale = new Vector3(0.7f, 0.7f, 0f);
            summerName.text = wpnConfig.Instance().getById(objInfo.objectId.ToString(), "wpn_name");
        }
        else if (objInfo.objectType == GameDefine.EN_ObjectType.ObjectDiamond)
        {
            m_iconI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
            m_iconI.SetNativeSize();
            summerName.text = string.Format("钻石*{0}", objInfo.objectNum);
        }
        else if (objInfo.objectType == GameDefine.EN_ObjectType.ObjectGold)//金币
        {
            m_iconI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
            m_iconI.SetNativeSize();
            summerName.text = string.Format("金币*{0}", objInfo.objectNum);
        }
        else
        {
            m_iconI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(objInfo.objectId);
            m_iconI.SetNativeSize();
            summerName.text = string.Format("{0}*{1}", items.Instance().getById(objInfo.objectId.ToString(), "items_name"), objInfo.objectNum);
        }
        // An item is marked signed when the signed day count exceeds its index; with 3 days
        // signed, items 0 to 2 show the shade and finish overlays.
        setYetSign(SummerhappyMag.Internals.GetlastSignNum() > id);
    }

    public void setYetSignInByIndex()
    {
        setYetSign(SummerhappyMag.Internals.GetlastSignNum() > id);
    }

    private void setYetSign(bool isShow)
    {
        shade.gameObject.SetActive(isShow);
        finish.gameObject.SetActive(isShow);
    }
}
