/*
 * Drives one mission row: Awake caches the description text, three award slots, three state panels
 * and the get button, and RefreshSingleMission fills them from one mission entry. A tap on the get
 * button sends the stored entry and this row to the transform four parents up. Rows sit under
 * MissionScoll/ScollN/Content, so that transform is the one holding MissionUIManager, where the
 * MISSIONRECEIVEAWARD handler is registered. DontRequireReceiver keeps the send quiet when nothing
 * listens. The manager then disables and re-enables this row's button around its server time
 * check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static GameDefine;

public class MissionModel : MonoBehaviour {

    Text m_describe;
    List<GameObject> m_awards;
    List<GameObject> m_states;
    Button m_getButton;
    MissionDataManager.STR_MissionContent m_content;



    /************************* public方法 ***************************/
    void Awake() {
        m_describe = transform.Find("Describe").GetComponent<Text>();

        m_awards = new List<GameObject>();
        for (int i = 0; i < 3; i++) {
            Transform t = transform.Find("AwardPanel/Award" + (i + 1).ToString());
            m_awards.Add(t.gameObject);
        }

        m_states = new List<GameObject>();
        for (int i = 0; i < 3; i++) {
            Transform t = transform.Find("StatePanel/State" + (i + 1).ToString());
            m_states.Add(t.gameObject);
        }

        // The get button lives on the first state panel, so it can only be tapped while that panel
        // is the one shown.
        m_getButton = transform.Find("StatePanel/State1").GetComponent<Button>();
    }

    public void RefreshSingleMission(MissionDataManager.STR_MissionContent content) {
        m_content = content;
        m_describe.text = content.describe;

        //播放奖励展示
        List<ObjectInfo> objList = content.objList;
        // Exactly three awards are read, so objList needs at least three entries; an objectNum of
        // -1 marks an empty slot and hides it, while a count of 5 shows as *5.
        for (int i = 0; i < 3; i++) {
            ObjectInfo obj = objList[i];
            if (obj.objectNum == -1) {
                m_awards[i].SetActive(false);
            } else {
                Image icon = m_awards[i].transform.Find("Icon").GetComponent<Image>();
                icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(objList[i].objectId);
                Text num = m_awards[i].transform.Find("Num").GetComponent<Text>();
                num.text = string.Format("*{0}", objList[i].objectNum);
                Image board = m_awards[i].transform.Find("board").GetComponent<Image>();
                board.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(objList[i].objectType , objList[i].objectId);
                m_awards[i].SetActive(true);
            }
        }

        //播放状态
        for (int i = 0; i < 3; i++) {
            // The panel index is the state's numeric value minus one, so values 1 to 3 show State1
            // to State3, and any other value hides all three.
            if (i == ((int)content.state - 1)) {
                m_states[i].SetActive(true);
            } else {
                m_states[i].SetActive(false);
            }
        }

        switch (content.state) {
        case MissionDataManager.EN_missionState.e_unComplete:
            GameObject go = m_states[(int)content.state - 1];
            // Countable conditions show progress, e.g. 3 of 10 done reads 3/10; other conditions
            // show the State_2 child instead, and states other than e_unComplete get no extra
            // text.
            if (content.condition.conditionType == MissionDataManager.EN_conditionType.e_canAdd) {
                Text tex = go.transform.Find("State_1").GetComponent<Text>();
                string str = string.Format("{0}/{1}" , content.condition.conditionCurrentNum , content.condition.conditionMaxNum);
                tex.text = str;
                tex.gameObject.SetActive(true);

                go.transform.Find("State_2").gameObject.SetActive(false);
            } else {
                go.transform.Find("State_1").gameObject.SetActive(false);
                go.transform.Find("State_2").gameObject.SetActive(true);
            }
            break;
        default:
            break;
        }
    }

    /************************ UGUI方法 **************************/
    public void ClickGetAward() {
        //发送领取奖励消息
        vp_TargetEvent<MissionDataManager.STR_MissionContent , MissionModel>.Send(
            transform.parent.parent.parent.parent , 
            EventName.MISSIONRECEIVEAWARD, 
            m_content, 
            this,
            vp_TargetEventOptions.DontRequireReceiver
        );
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    //网络管理器回校时间成功，可以点击按钮
    public void GetButtonCanClick() {
        // Called when a server time request ends, with success or failure, to bring back the
        // button disabled during the request.
        m_getButton.interactable = true;
    }

    public void GetButtonDisClick() {
        // Set while server time is being fetched so this row cannot start a second request.
        m_getButton.interactable = false;
    }

}
