/*
 * Gates entry to the golden mine modes by daily free plays, with server time as the authority for
 * the day. EnterGoledn goes straight to battle while saved plays remain; otherwise RequestNetTime
 * fetches server time and GetNetTime decides. If the day rolled over, plays are reset and battle
 * starts; otherwise mode E_Golden5 offers a buy board and other modes show an out-of-plays dialog.
 * The static curType set by CheckGoldenTimes is what the time callbacks act on, so it must be set
 * before a request is sent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;

public class GoldenStatic : MonoBehaviour
{
    static EN_MODETYPE curType;
    static HTTPRequest request;
    static GoldenBuyBoard buyBoard;

    public static EN_MODETYPE m_curModeType;

    public static void EnterGoledn(EN_MODETYPE type)
    {
        // A true result means no saved plays remain, so the server must confirm whether a new day
        // has begun.
        if (CheckGoldenTimes(type))
        {
            RequestNetTime(GetNetTime);
        }
        else
        {
            GotoBattle(type);
        }
    }

    //检查是否免费次数
    public static bool CheckGoldenTimes(EN_MODETYPE type)
    {
        curType = type;

        // With a positive count the player may enter; the saved enter time is just moved forward
        // to today when it is from an earlier day.
        if (SaveManager.Instance.LoadGoldenTimes(type) > 0)
        {
            DateTime dateTime = SaveManager.Instance.LoadGoldenTimesEnterTime(curType);
            if (dateTime.Date < DateTime.Now.Date)
            {
                SaveManager.Instance.SaveGoldenTimesEnterTime(curType, DateTime.Now.ToString());
            }
            return false;
        }

        return true;
    }

    //网络时间
    public static void RequestNetTime(OnRequestFinishedDelegate call)
    {
        // Only one request runs at a time: while one is pending, further calls are ignored and
        // their callback is never attached.
        if (request == null)
        {
            request = HttpUtility.Instance.GetTimeHttp();
            request.MethodType = HTTPMethods.Post;
            request.ConnectTimeout = System.TimeSpan.FromSeconds(3);
            request.Timeout = System.TimeSpan.FromSeconds(3);
            request.Callback = call;
            request.Send();
        }
    }

    public static void emptyRequest()
    {
        if (request != null)
        {
            // Detaching the callback keeps a late response from acting, and clearing the field
            // lets the next RequestNetTime send again.
            request.Callback = null;
            request = null;
        }
    }

    static void GetNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            DateTime httpTime = HttpUtility.StrToDateTime(response.DataAsText);
            DateTime dateTimeNow = DateTime.Now;

            // A local day that differs from the server day blocks entry; the server time is stored
            // so later checks compare against it.
            if (dateTimeNow.Date != httpTime.Date)
            {
                SaveManager.Instance.SaveGoldenTimesEnterTime(curType, httpTime.ToString());
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重登游戏再试", false);
            }
            else
            {
                // An enter date older than the server day means a new day, so plays are reset
                // before entering battle.
                if (SaveManager.Instance.LoadGoldenTimesEnterTime(curType).Date < httpTime.Date)
                {
                    SaveManager.Instance.SaveGoldenTimesEnterTime(curType, httpTime.ToString());
                    SaveManager.Instance.ResetGoldenTimes();

                    GotoBattle(curType);
                }
                else if (dateTimeNow.Date == httpTime.Date)
                {
                    if (curType == EN_MODETYPE.E_Golden5)
                    {
                        ShowGoldenBuyBoard();
                    }
                    else
                    {
                        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,
                       "该模式今日免费次数已用完\n\n请明日再战", false);
                    }
                }
            }
            request = null;
        }
        else
        {
            request = null;
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, true);
        }
    }

    public static void GotoBattle(EN_MODETYPE type)
    {
        // A mode whose LockState is -1 is skipped without feedback.
        if (SaveManager.Instance.ModeGroup[(int)type].LockState != -1)
        {
            PopGiftManager.Internals.SetTotalFightNum(PopGiftManager.ModeToRank(type));
            AudioMusicManager.PlayEffectByID("UI_button");
            GlobalLevelData.Instance.SetModeType(type);
            // Scroll level count starts at 0 before the loading scene is loaded.
            GlobalLevelData.Instance.SetScrollLevelCount(0);
            DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 6);
            Application.LoadLevel("loading");
        }
    }

    private static void ShowGoldenBuyBoard()
    {
        // Unity's null check is also true for a destroyed board, so it is loaded and created again
        // after that.
        if (buyBoard == null)
        {
            GameObject res = Resources.Load("common/GoldenBuyBoard") as GameObject;
            GameObject go = GameObject.Instantiate(res) as GameObject;
            buyBoard = go.GetComponent<GoldenBuyBoard>();
        }

        buyBoard.gameObject.SetActive(true);
        buyBoard.Refresh(curType);
    }

    /// <summary>
    /// Runs the same day checks as GetNetTime but never starts battle; it only fires TIME_CONFLICT
    /// or PLAYERDATACHANGE, and clears the request even with no response.
    /// </summary>
    public static void GetNetTime_enter(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            DateTime httpTime = HttpUtility.StrToDateTime(response.DataAsText);
            DateTime dateTimeNow = DateTime.Now;

            if (dateTimeNow.Date != httpTime.Date)
            {
                SaveManager.Instance.SaveGoldenTimesEnterTime(curType, httpTime.ToString());

                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重登游戏再试", false);
                vp_GlobalEvent.Send(EventName.TIME_CONFLICT);
            }
            else
            {
                if (SaveManager.Instance.LoadGoldenTimesEnterTime(curType).Date < httpTime.Date)
                {
                    SaveManager.Instance.SaveGoldenTimesEnterTime(curType, httpTime.ToString());
                    SaveManager.Instance.ResetGoldenTimes();

                    vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                }
            }
        }
        request = null;
    }

    public static void AddFightNum()
    {
        // Uses m_curModeType, not curType: the buy count goes up by one and the mode's plays are
        // set to exactly 1, not added to.
        int buyFightNum = (int)SaveManager.Instance.LoadGoldenTimesBuyCount(m_curModeType);
        SaveManager.Instance.SaveGoldenTimesBuyCount(m_curModeType, buyFightNum + 1);
        SaveManager.Instance.SaveGoldenTimes(m_curModeType, 1);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    public static bool IsActiveOpen()
    {
        // True only with active control on and the Golden1 or Golden2 activity in state 1.
        if (PopGiftManager.Internals.ActiveControls.m_IsActiveControl)
        {
            if ((int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ModeToAct(EN_MODETYPE.E_Golden1)).m_state == 1)
            {
                return true;
            }

            if ((int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ModeToAct(EN_MODETYPE.E_Golden2)).m_state == 1)
            {
                return true;
            }
        }
        return false;
    }
}
