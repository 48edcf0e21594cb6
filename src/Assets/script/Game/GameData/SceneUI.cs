/*
 * Shows end-of-battle result boards under this object's Canvas, chosen by the game mode, in
 * response to global events. Handlers are registered in Awake and unregistered in OnDestroy. It
 * also keeps a static on-screen log of recent lines, drawn in red by OnGUI. Strings queued in
 * mWriteTxt are appended to outLog.txt in the persistent data folder each frame by Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

public class SceneUI : MonoBehaviour
{
    private Transform m_canvas;  // 场景UI的载体
    private Transform m_trans;
    private GameObject m_go;

    private string outpath;
    
    void Awake()
    {
        m_trans = this.transform;
        m_canvas = m_trans.Find("Canvas");

        // The same handlers can serve several events. Endless and golden results both use the
        // success board logic, and PVP end uses the fail logic.
        vp_GlobalEvent.Register(EventName.POPFAILBOARD, new vp_GlobalCallback(EventShowFailBoard));
        vp_GlobalEvent.Register(EventName.POPSUCESSBOARD, EventShowSucessBoard);
        vp_GlobalEvent.Register(EventName.ENDLESS_BOARD, EventShowSucessBoard);
        vp_GlobalEvent.Register(EventName.GOLDEN_BOARD, EventShowSucessBoard);
        vp_GlobalEvent.Register(EventName.END_PVP_BOARD, EventShowFailBoard);
        vp_GlobalEvent<bool>.Register(EventName.BOSSCHANLLENGE_BOARD, EventShowBossCLGBoard);
        vp_GlobalEvent<ObscuredBool, ObscuredInt>.Register(EventName.PVP_OVER, EventPvpOver);
        vp_GlobalEvent<ObscuredBool>.Register(EventName.END_PVE_BOARD, EventPveEnd);
        m_go = null;

        outpath = Application.persistentDataPath + "/outLog.txt";
    }

    void Update()
    {
        if (mWriteTxt.Count > 0)
        {
            // Loops over a copy of the list because entries are removed from mWriteTxt while
            // looping. The file is opened and closed once per line.
            string[] temp = mWriteTxt.ToArray();
            foreach (string t in temp)
            {
                using (StreamWriter file = new StreamWriter(outpath, true, Encoding.UTF8))
                {
                    file.WriteLine(t);
                }
                // Remove drops the first matching string, so duplicate queued lines are each
                // written once, in order.
                mWriteTxt.Remove(t);
            }
        }
    }

    /// <summary>
    /// 捕获Log数据输出到文件
    /// </summary>
    /// <param name="logString"></param>
    /// <param name="stackTrace"></param>
    /// <param name="type"></param>
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Every log message is queued for the file, but errors and exceptions are also put on
        // screen together with their stack trace.
        mWriteTxt.Add(logString);


        if (type == LogType.Error || type == LogType.Exception)
        {
            Log(logString);
            Log(stackTrace);
        }
    }

    static List<string> mLines = new List<string>();
    static List<string> mWriteTxt = new List<string>();

    /// <summary>
    /// 在界面上输出具体信息
    /// </summary>
    /// <param name="objs"></param>
    public static void Log(params object[] objs)
    {
        string text = "";
        for (int i = 0; i < objs.Length; ++i)
        {
            if (i == 0)
                text += objs[i].ToString();
            else
                text += ", " + objs[i].ToString();
        }

        if (Application.isPlaying)
        {
            // Removing the oldest line while more than 20 are held keeps the on-screen buffer at a
            // maximum of 21 lines. Log calls outside play mode are not shown.
            if (mLines.Count > 20)
                mLines.RemoveAt(0);
            mLines.Add(text);
        }
    }

    void OnGUI()
    {
        GUI.color = Color.red;
        for (int i = 0, imax = mLines.Count; i < imax; ++i)
            GUILayout.Label(mLines[i]);
    }

    void OnDestroy()
    {
        // A new delegate with the same target and method compares equal, so this removes the
        // handler registered in Awake.
        vp_GlobalEvent.Unregister(EventName.POPFAILBOARD, new vp_GlobalCallback(EventShowFailBoard));
        vp_GlobalEvent.Unregister(EventName.POPSUCESSBOARD, EventShowSucessBoard);
        vp_GlobalEvent.Unregister(EventName.ENDLESS_BOARD, EventShowSucessBoard);
        vp_GlobalEvent.Unregister(EventName.GOLDEN_BOARD, EventShowSucessBoard);
        vp_GlobalEvent.Unregister(EventName.END_PVP_BOARD, EventShowFailBoard);
        vp_GlobalEvent<bool>.Unregister(EventName.BOSSCHANLLENGE_BOARD, EventShowBossCLGBoard);
        vp_GlobalEvent<ObscuredBool, ObscuredInt>.Unregister(EventName.PVP_OVER, EventPvpOver);
        vp_GlobalEvent<ObscuredBool>.Unregister(EventName.END_PVE_BOARD, EventPveEnd);
    }

    /// <summary>
    /// 胜利界面：按当前模式弹出
    /// </summary>
    void EventShowSucessBoard()
    {
        // PVE wins skip the mode lookup and go straight to the PVE end board as a victory.
        if (GlobalLevelData.Instance.IsPve())
        {
            EventPveEnd(true);
            return;
        }
        // The mode checks run in a fixed order and the first match wins. If no mode matches, the
        // path is null and no board is shown.
        string board = SucessBoardPath();
        if (board != null)
        {
            ShowBoard(board);
        }
    }

    string SucessBoardPath()
    {
        if (GlobalLevelData.Instance.IsStory())
        {
            return "battleui/SucessBoardManager";
        }
        if (GlobalLevelData.Instance.IsInfinite())
        {
            return "battleui/SucessBoardManager2";
        }
        if (GlobalLevelData.Instance.IsBalloon())
        {
            return "battleui/SucessBoardManager4";
        }
        if (GlobalLevelData.Instance.IsGolden())
        {
            return "battleui/SucessBoardManager3";
        }
        if (GlobalLevelData.Instance.IsBase())
        {
            return "battleui/SucessBoardPvpManager";
        }
        if (GlobalLevelData.Instance.IsPUBG())
        {
            return "battleui/PUBGresultSuccess";
        }
        return null;
    }

    void EventShowBossCLGBoard(bool _isWin)
    {
        ShowBoard("battleui/BossCLGSuccess").GetComponent<BossCLGSuccessMgr>().SetResult(_isWin);
    }

    void EventPvpOver(ObscuredBool _isVictory, ObscuredInt _why)
    {
        ShowBoard("PVP/PvpEndBoard").GetComponent<PvpEndBoard>().Init(_isVictory, _why);
    }

    void EventPveEnd(ObscuredBool _isVictory)
    {
        ShowBoard("PVE/PveEndBoard").GetComponent<PveEndBoard>().Init(_isVictory);
    }

    GameObject ShowBoard(string _path)
    {
        GameObject board = Instantiate(Resources.Load(_path)) as GameObject;
        // Passing false keeps the prefab's local layout rather than its world position. Every
        // board is placed under Canvas/resultSucess.
        board.transform.SetParent(m_canvas.Find("resultSucess"), false);
        return board;
    }

    void EventShowFailBoard()
    {
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            // Boss challenge losses are re-sent as BOSSCHANLLENGE_BOARD with false, which this
            // object handles in EventShowBossCLGBoard to show the boss result board.
            vp_GlobalEvent<bool>.Send(EventName.BOSSCHANLLENGE_BOARD, false);
        }
        else
        {
            AudioMusicManager.PauseAllEffect();
            var tempObj = Resources.Load("actor/common/resultFail");
            // The fail board is created only once; repeated fail events do not add another while
            // m_go still exists.
            if (m_go == null)
            {
                m_go = (GameObject)GameObject.Instantiate(tempObj);
                m_go.transform.SetParent(m_canvas);
                m_go.transform.localPosition = new Vector3(0, 0, -1000);
                m_go.transform.localEulerAngles = Vector3.zero;
                m_go.transform.localScale = Vector3.one;

                // Zero offsets stretch the board to fill the canvas.
                m_go.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                m_go.GetComponent<RectTransform>().offsetMax = Vector2.zero;

                BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
            }
        }
    }



}
