/*
 * Runs a seven-day sign-in board whose progress lives in static fields that SaveManager persists:
 * the current day index (0 to 6), whether today's reward is claimed, the last sign-in date and
 * three substitution latches. Opening the board first builds the seven reward slots from the
 * sign_in_award table and then requests the server time. setSignState compares that date with the
 * stored one, may advance the day, and broadcasts CHANGE_SIGN_UI, which updateUI answers by
 * redrawing the button and the shaded slots. getAward claims the current slot, grants its item and
 * marks it done, while getAwardId swaps some slots for other table rows when the player already
 * owns that item.
 */
using System;
using BestHTTP;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SignInManager : MonoBehaviour
{
    /// <summary>
    /// When true, setSignState ignores the server's answer and uses the device clock instead.
    /// </summary>
    public static bool m_test;

    /// <summary>
    /// Guards OpenSignIn so only one board is created until CloseSignIn clears it.
    /// </summary>
    static private bool m_isOpen = false;

    Transform m_checkText;

    private HTTPRequest request;
    public static int m_signDay = 0; //0代表从第一天开始签到
    public static int m_isSignDay = 0; //是否已领取当天奖励
    public static int m_lastYear = 0;
    public static int m_lastMonth = 0;
    public static int m_lastDay = 0; //上次签到日期
    /// <summary>
    /// Substitution latches set by getAwardId; once a latch is 1, that slot keeps showing and
    /// granting its substitute reward.
    /// </summary>
    public static int m_isDay2HaveWpn = 0;
    public static int m_isDay7HaveWpn = 0;
    public static int m_isDay3HaveModel = 0;

    private Button m_awardBtn;
    private ScrollRect m_scroll;

    /// <summary>
    /// The handler is registered on a global event and removed in OnDestroy, so a destroyed board
    /// is not redrawn.
    /// </summary>
    void Awake()
    {
        vp_GlobalEvent.Register(EventName.CHANGE_SIGN_UI, updateUI);
        m_scroll = transform.Find("signInCanvas/signInBoard/AwardScroll").GetComponent<ScrollRect>();
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.CHANGE_SIGN_UI, updateUI);
    }

    void OnEnable()
    {
        // init draws from the saved state right away; getTime then updates that state
        // asynchronously, and the CHANGE_SIGN_UI event triggers the redraw.
        init();
        getTime();
        m_scroll.content.localPosition = Vector2.zero;

    }


    /// <summary>
    /// Index 6 alone counts as finished, so the last slot reads as done even before it is claimed.
    /// </summary>
    public static bool isGetOver() //判断是否签到完签完返回true
    {
        if (m_signDay == 6 || m_isSignDay == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取当前时间
    /// </summary>
    public void getTime()
    {
        request = HttpUtility.Instance.GetTimeHttp();
        request.MethodType = BestHTTP.HTTPMethods.Post;
        // Short limits: 3 s to connect and 1 s in total, after which GetNetTime takes its error
        // path.
        request.ConnectTimeout = System.TimeSpan.FromSeconds(3);
        request.Timeout = System.TimeSpan.FromSeconds(1);
        request.Callback = GetNetTime;
        request.Send();
    }

    /// <summary>
    /// 获取当前时间
    /// </summary>
    public void GetNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        // A null response means the request failed; the board closes once the network error popup
        // is dismissed.
        if (response != null)
        {

            setSignState(response);
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () =>
            {
                CloseSignIn();
            });
        }
    }

    /// <summary>
    /// 设置当前是否可领奖和签到天数以及获取消息界面红点
    /// </summary>
    public static void setSignState(HTTPResponse response)
    {
        DateTime time = HttpUtility.StrToDateTime(response.DataAsText);
        if (m_test == true)
        {
            time = DateTime.Now;
        }
        // The time of day is dropped so that DateDiffDay counts calendar days.
        DateTime now = new DateTime(time.Year, time.Month, time.Day);
        int result = 0;
        // m_lastYear of 0 means no sign-in has been stored yet, so result stays 0.
        if (m_lastYear != 0)
        {
            DateTime last = new DateTime(m_lastYear, m_lastMonth, m_lastDay);
            result = DateDiffDay(last, now);
        }

        // Cycle completed: return before the stored date changes and before any event is sent.
        if (m_signDay == 6 && m_isSignDay == 1)
        {
            return;
        }
        else if (result >= 1) //上次签到大于一天
        {
            if (m_isSignDay == 1) //上次签到领奖过
            {
                m_signDay += 1;
                m_isSignDay = 0;
            }
        }
        else if (m_lastYear == 0)
        {
            //第一次签到
            m_signDay = 0;
            m_isSignDay = 0;
        }
        // The date is stored on every pass that reaches here, so the next difference is measured
        // from the last opening rather than the last claim.
        m_lastYear = time.Year;
        m_lastMonth = time.Month;
        m_lastDay = time.Day;
        SaveManager.Instance.saveSignInDate();
        vp_GlobalEvent.Send(EventName.CHANGE_SIGN_UI);
        vp_GlobalEvent.Send(EventName.CHANGE_SIGN_TIPS);
    }

    public void updateUI()
    {
        setSignDay();
        clearSignDayUI();
    }

    //判断时间差
    public static int DateDiffDay(DateTime DateTime1, DateTime DateTime2)
    {
        TimeSpan dateDiff;
        TimeSpan Sp1 = new TimeSpan(DateTime1.Ticks); // 当前 DateTime1 中表示的日期和时间 
        TimeSpan Sp2 = new TimeSpan(DateTime2.Ticks); // 当前 DateTime2 中表示的日期和时间 
        dateDiff = Sp1.Subtract(Sp2).Duration(); //日期相减运算的方式，求出 DateTime1 和 DateTime2 间的时间间隔 
        return dateDiff.Days;
    }

    public static void OpenSignIn()
    {
        Debug.Log("log = " + DataReportManager.instance.POP_PLACE);

        if (m_isOpen == false)
        {
            m_isOpen = true;
            // Loads the board prefab from Resources; its own Awake and OnEnable then set it up and
            // start the time request.
            var go = Instantiate(Resources.Load("signIn/signInSystem"), Vector3.zero, Quaternion.identity) as GameObject;
            go.name = "signInSystem";
        }
    }

    public void CloseSignIn()
    {
        // Clears the guard so OpenSignIn can create a board again; this instance is only
        // deactivated, not destroyed.
        m_isOpen = false;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Weapon icons are drawn at half size; every other reward type is drawn at full size.
    /// </summary>
    public Vector3 getIconScale(GameDefine.EN_ObjectType _type)
    {
        if (_type == GameDefine.EN_ObjectType.ObjectWeapen)
            return Vector3.one * 0.5f;
        else
            return Vector3.one;
    }

    public string getBG(GameDefine.EN_ObjectType _type)
    {
        if (_type == GameDefine.EN_ObjectType.ObjectWeapen ||
            _type == GameDefine.EN_ObjectType.ObjectModel ||
            _type == GameDefine.EN_ObjectType.ObjectDrone)
        {
            return "sign_special";
        }
        else
        {
            return "sign_normal";
        }
    }

    /// <summary>
    /// Maps slot number (1 to 7) to a sign_in_award id. Slot 3 becomes 10 if e_YellowAK47 is owned,
    /// slot 2 becomes 9 for e_DSR1, and slot 7 becomes 8 for e_YueGirl. A swap is latched and saved
    /// only while that slot is still ahead or is today's unclaimed slot. Example: slot 2 is index
    /// 1, so owning e_DSR1 at m_signDay 0, or at 1 with m_isSignDay 0, latches id 9; once the slot
    /// has been claimed, a later purchase leaves it showing id 2.
    /// </summary>
    public int getAwardId(int id)
    {
        if (id == 3 && BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowAK47))
        {
            if (m_isDay7HaveWpn == 1)
            {
                return 10;
            }
            else
            {
                if (m_signDay < 2 || (m_signDay == 2 && m_isSignDay == 0))
                {
                    m_isDay7HaveWpn = 1;
                    SaveManager.Instance.saveSignInDate();
                    return 10;
                }
            }
        }
        if (id == 2 && BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_DSR1))
        {
            if (m_isDay2HaveWpn == 1)
            {
                return 9;
            }
            else
            {
                if (m_signDay < 1 || (m_signDay == 1 && m_isSignDay == 0))
                {
                    m_isDay2HaveWpn = 1;
                    SaveManager.Instance.saveSignInDate();
                    return 9;
                }
            }
        }
        if (id == 7 && BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YueGirl))
        {
            if (m_isDay3HaveModel == 1)
            {
                return 8;
            }
            else
            {
                if (m_signDay < 6 || (m_signDay == 6 && m_isSignDay == 0))
                {
                    m_isDay3HaveModel = 1;
                    SaveManager.Instance.saveSignInDate();
                    return 8;
                }
            }
        }
        return id;
    }


    public void init()
    {
        m_checkText = transform.Find("signInCanvas/signInBoard/checkText");
        // Slots are numbered 1 to 7 to match the SignInItem child names.
        for (int i = 1; i < 8; i++)
        {
            int awardId = getAwardId(i);
            var _csv_sign_in_award = sign_in_award.Instance();
            string awardTypeStr = _csv_sign_in_award.getById(awardId.ToString(), "reward_type");
            GameDefine.EN_ObjectType type = (GameDefine.EN_ObjectType)int.Parse(awardTypeStr);

            // reward_type is looked up by id, but img and text are read by row index awardId - 1,
            // so the row at index n - 1 must hold id n.
            string imgName = _csv_sign_in_award.get(awardId - 1, "img");
            Image img = m_scroll.transform.Find("grid/SignInItem" + i + "/itemImg").gameObject.GetComponent<Image>();
            img.sprite = IconManager.Instance.GetSpriteByImgName(imgName);
            img.SetNativeSize();
            img.transform.localScale = getIconScale(type);

            Image itemBG = m_scroll.transform.Find("grid/SignInItem" + i + "/BG").gameObject.GetComponent<Image>();
            itemBG.sprite = IconManager.Instance.GetSpriteByImgName(getBG(type));

            string numText = _csv_sign_in_award.get(awardId - 1, "text");
            Text num = m_scroll.transform.Find("grid/SignInItem" + i + "/number").gameObject.GetComponent<Text>();
            num.text = numText;
        }


        m_awardBtn = transform.Find("signInCanvas/signInBoard/getAward").GetComponent<Button>();
        m_awardBtn.onClick.AddListener(getAward);

        // Shades every claimed slot. Example: with m_signDay 2, slots 1 and 2 are shaded if today
        // is unclaimed, and slots 1 to 3 if it is claimed.
        for (int i = 0; i < m_signDay + 1; i++)
        {
            if (i == m_signDay && m_isSignDay == 0)
            {
                break;
            }
            setYetSignInByIndex(i + 1, true);
        }

        setSignDay();
    }

    public void setSignDay()
    {
        // A claimed day shows the gray button; an unclaimed day shows the active one.
        if (m_isSignDay == 0)
        {
            setGetAwardBtnState(false);
        }
        else
        {
            setGetAwardBtnState(true);
        }
    }

    public void clearSignDayUI()
    {
        // All seven shades are cleared first so a redraw after a state change starts from a clean
        // board.
        for (int i = 0; i < 7; i++)
        {
            setYetSignInByIndex(i + 1, false);
        }
        for (int i = 0; i < m_signDay + 1; i++)
        {
            if (i == m_signDay && m_isSignDay == 0)
            {
                break;
            }
            setYetSignInByIndex(i + 1, true);
        }
    }

    public void showTips()
    {
        m_checkText.gameObject.SetActive(true);
        // Floats the tip up 120 units over 1.5 s, then hideTips hides it.
        m_checkText.DOLocalMoveY(m_checkText.localPosition.y + 120.0f, 1.5f).OnComplete(hideTips);
    }

    public void hideTips()
    {
        m_checkText.gameObject.SetActive(false);
        // Moves the tip back down 120 units so the next showTips starts from the same place.
        m_checkText.localPosition = new Vector3(m_checkText.localPosition.x, m_checkText.localPosition.y - 120.0f, m_checkText.localPosition.z);
    }

    public void setYetSignInByIndex(int index, bool isShow)
    {
        Image yetSignIn = m_scroll.transform.Find("grid/SignInItem" + index + "/shade").gameObject.GetComponent<Image>();
        yetSignIn.gameObject.SetActive(isShow);
        Image yetSignInPic = m_scroll.transform.Find("grid/SignInItem" + index + "/finish").gameObject.GetComponent<Image>();
        yetSignInPic.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// isShow true shows the gray, non-clickable button and hides the active one; false does the
    /// reverse.
    /// </summary>
    public void setGetAwardBtnState(bool isShow)
    {
        Image yetSignIn = transform.Find("signInCanvas/signInBoard/getAward_gray").gameObject.GetComponent<Image>();
        yetSignIn.gameObject.SetActive(isShow);
        Button grayBtn = transform.Find("signInCanvas/signInBoard/getAward_gray").gameObject.GetComponent<Button>();
        grayBtn.interactable = false;
        Image yetSignInPic = transform.Find("signInCanvas/signInBoard/getAward").gameObject.GetComponent<Image>();
        yetSignInPic.gameObject.SetActive(!isShow);
    }

    /// <summary>
    /// Does nothing once today is claimed, so repeated clicks grant only one reward.
    /// </summary>
    public void getAward()
    {
        if (m_isSignDay == 0)
        {
            m_isSignDay = 1;
            vp_GlobalEvent.Send(EventName.CHANGE_SIGN_TIPS);
            SaveManager.Instance.saveSignInDate();
            SaveManager.Instance.SetSignInToday();
            setGetAwardBtnState(true);
            // m_isSignDay is already 1 here, so getAwardId swaps this slot only if its latch was
            // set earlier, for example by init when the board opened.
            int awardId = getAwardId(m_signDay + 1);
            GameDefine.ObjectInfo objInfo = default(GameDefine.ObjectInfo);
            var _csv_sign_in_award = sign_in_award.Instance();
            string awardTypeStr = _csv_sign_in_award.getById(awardId.ToString(), "reward_type");
            string awardIdStr = _csv_sign_in_award.getById(awardId.ToString(), "reward_ID");
            string awardNumStr = _csv_sign_in_award.getById(awardId.ToString(), "reward_number");
            objInfo.objectType = (GameDefine.EN_ObjectType)int.Parse(awardTypeStr);
            objInfo.objectId = int.Parse(awardIdStr);
            objInfo.objectNum = int.Parse(awardNumStr);
            setYetSignInByIndex(m_signDay + 1, true);
            AddObjectManager.Instance.AddObjectByObjectInfo(objInfo, 38);
            // Weapon-style rewards get the weapon popup: the last day when that gun is not already
            // held, the second day when e_DSR1 is not owned, or any weapon type. Everything else
            // gets the generic popup.
            if ((m_signDay == 6 && GunDataManager.Instance.GetSameGun(objInfo.objectId) <= 0) ||
                (m_signDay == 1 && !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_DSR1)) ||
                objInfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
            {
                int[] id = { objInfo.objectId };
                PushManager.PushWeaponTip(id, EN_WEAPONTIPTYPE.e_GetSuccess);
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, "领取成功");
            }
        }
    }
}
