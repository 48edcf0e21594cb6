/*
 * Runs a table-driven tutorial from the guide_manager rows, using a lazily created singleton that
 * listens on global string events. Each incoming event is matched against every row that shares
 * the current step's StepID. A row fires only when its event, its state condition, the movement
 * check and the "no guide showing" flag all agree. It then jumps to the row named by its GoID, may
 * save progress and runs a special-type side effect; a LogicType 2 row also opens a GuideAction
 * UI, which stays open until the row's close event arrives on the same channel. init must run
 * first, because it loads the saved step and registers the handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideSystem
{
	/// <summary>
	/// When true, init jumps straight to m_debugID after the saved step has loaded, so the debug
	/// step takes over.
	/// </summary>
	public static bool m_isDebug = false;
	/// <summary>
	/// Set by isNeedHide: true when the hide was caused by movement, false when it was caused by a
	/// big skill.
	/// </summary>
	public static bool m_isMoveHid = false;
	protected static GuideSystem m_Instance = null;
	public GuideAction guideAction;

	/// <summary>
	/// Row key of the current step, read by every getter below; it starts at 1 until setStep
	/// changes it.
	/// </summary>
	private int m_step = 1;

	/// <summary>
	/// True while a LogicType 2 guide UI is open; isShowGuide refuses to start another guide while
	/// it is set, and GuideFinishEvent or closeGuide clear it.
	/// </summary>
	public bool m_guideIsShow = false;
	public int LogicType = 1;
	public List<int> m_allStep;

	/// <summary>
	/// Step IDs already triggered in the current level; getStepAll skips them unless their
	/// specialType is 15, and ClearLevelData empties the list.
	/// </summary>
	public List<int> m_saveTriggerStep = new List<int> ();

	//记住一些状态，在使用
	//第一关已经打出BOOS
	public static bool m_level1BossIsShow = false;
	/// <summary>
	/// Records that HideGuide hid the UI, so DisableGuide acts only once after each hide.
	/// </summary>
	public static bool m_isHideGuide = false;
	/// <summary>
	/// Set by GuideLevelPass so that isFightScene reports false once a level has ended.
	/// </summary>
	public static bool m_isNoFight = false;
	public static bool m_grenadeGuide = false;

	public static int m_debugID = 45;
	public static bool m_isOpen = true;
	public static string m_lastEventName = string.Empty;

	public static GuideSystem Instance ()
	{
		if (m_Instance == null) {
			m_Instance = new GuideSystem ();
		}
		return m_Instance;
	}

	/// <summary>
	/// Order matters here: m_isOpen must be read before receiveGuideEvent, because registration is
	/// skipped when the switch is off.
	/// </summary>
	public void init ()
	{
		m_isOpen = FunctionSwitch.m_isGuide;
		GuideSaveManager.Instance ().loadSetp ();
		GuideStateManager.Instance ().GameStartInit ();
		if (m_isDebug) {
			setStep (m_debugID);
		}
		receiveGuideEvent ();
		checkGlobal ();
	}

	public void stopFire ()
	{
		// Scheduled 0.1 s after a UI guide opens; it sends GIVEUPFIRE only in a fight scene and
		// only while the role is firing or idle.
		if (isFightScene ()) {
			if (vp_GlobalEventReturn<GameDefine.RoleActionType>.Send (EventName.ROLESTATE) == GameDefine.RoleActionType.E_Fire ||
				vp_GlobalEventReturn<GameDefine.RoleActionType>.Send (EventName.ROLESTATE) == GameDefine.RoleActionType.E_Idle) {
				vp_GlobalEvent.Send (EventName.GIVEUPFIRE);
			}
		}
	}

	public bool isMoveCheck (int step)
	{
		// Rows with specialType 16 are held back while the player moves in a fight scene; every
		// other row passes.
		int step_ = guide_manager.Instance ().getIntById (step.ToString (), "specialType");
		if (step_ == 16 && GuideSystem.Instance ().isFightScene () && isMoveIng ()) {
			return false;
		}
		return true;
	}

	public void startGlobal ()
	{
		// Asks whether any enemy is in sniper view; a "none" reply comes back through
		// noEnemyGlobal.
		vp_GlobalEvent<GameDefine.MessageType,object>.Send ("GlobalMessageType", GameDefine.MessageType.MSG_CHECKENEMYISINSNAPER, "null");
	}

	public void checkGlobal ()
	{
		vp_GlobalEvent<GameDefine.MessageType,object>.Register ("GlobalMessageType", noEnemyGlobal);
	}

	public void noEnemyGlobal (GameDefine.MessageType _msgType, object _arg)
	{
		// Turns MSG_NOENEMYINSNAPER into an "OutSnipe" guide event, which re-enters
		// GuideSystemEventName like any other event.
		if (_msgType == GameDefine.MessageType.MSG_NOENEMYINSNAPER) {
			vp_GlobalEvent<string,string>.Send ("GuideSystemEventName", "OutSnipe", string.Empty);
		}
	}

	public void playMusic (string name)
	{
		// Both "-1" and an empty name mean the row plays no sound.
		if (name != "-1" && name != string.Empty) {
			AudioMusicManager.PlayEffectForceByID (name, TitleMain.s_audioSource);
		}
	}

	public static void ShieldTouch ()
	{
		// Does nothing when no shieldCanvas object exists in the scene.
		if (GameObject.Find("shieldCanvas") != null) {
			GameObject.Find("shieldCanvas").transform.Find("greyShade").gameObject.SetActive(true);
		}
	}

	public static void NoShieldTouch()
	{
		if (GameObject.Find("shieldCanvas") != null) {
			GameObject.Find("shieldCanvas").transform.Find("greyShade").gameObject.SetActive(false);
		}
	}

	public bool isGuideIng ()
	{
		if (m_guideIsShow) {
			return true;
		}

		return false;
	}

	public void closeGuide ()
	{
		// The flag is cleared before the UI is closed, so isShowGuide can match new rows again.
		if (isGuideIng ()) {
			m_guideIsShow = false;
			guideAction.CloseGuide ();
		}
	}

	public void HideGuide (string type, ActionBase action)
	{
		// Hides the UI only while isNeedHide holds; m_isHideGuide records the hide for
		// DisableGuide, and show types other than these two are ignored.
		if (Instance ().isNeedHide ()) {
			switch (type) {
			case "NPCTalkUI":
				m_isHideGuide = true;
				((ActionNPCTalkUI)action).HideGuide ();
				break;
			case "ButtonGuide":
				m_isHideGuide = true;
				((ActionButtonTalkUI)action).HideGuide ();
				break;
			}
		}
	}

	public void DisableGuide ()
	{
		if (m_isHideGuide) {
			m_isHideGuide = false;
			// Uses the ShowType and actionUI of the current guideAction, so ShowGuide must have
			// created it first.
			switch (guideAction.ShowType) {
			case "NPCTalkUI":
				((ActionNPCTalkUI)guideAction.actionUI).DisableGuide ();
				break;
			case "ButtonGuide":
				((ActionButtonTalkUI)guideAction.actionUI).DisableGuide ();
				break;
			}
		}
	}

	public bool isNeedHide ()
	{
		// True in a fight scene while the player is moving or in a big skill; m_isMoveHid records
		// which of the two applied.
		if (Instance ().isFightScene ()) {
			if (isMoveIng () || isInBigSkill ()) {	
				if (isMoveIng ()) {
					m_isMoveHid = true;
				} else {
					m_isMoveHid = false;	
				}
				return true;
			}
		}
		return false;
	}

	public bool isFightScene ()
	{
		if (GlobalLevelData.Instance.m_curScene.Equals ("PlayScene_") && !m_isNoFight) {
			return true;
		}
		return false;
	}
		
	public bool isMoveIng ()
	{
		// With a single cover position the player cannot move. Otherwise the result is false only
		// when the role is not running and a direction button is enabled. Example: Idle with the
		// left button enabled gives false; Idle with neither button gives true; Run gives true
		// whatever the buttons are.
		if (CoversManager.Instance.GetPosListCount () == 1) {
			return false;
		}
		bool isLeftMove = false;
		if (GameObject.Find ("leftDirection") != null) {
			isLeftMove = GameObject.Find ("leftDirection").GetComponent<LeftDirectionButtonPress> ().isEnabled ();
		}
		bool isRightMove = false;
		if (GameObject.Find ("rightDirection") != null) {
			isRightMove = GameObject.Find ("rightDirection").GetComponent<RightDirectionButtonPress> ().isEnabled ();
		}
		if (vp_GlobalEventReturn<GameDefine.RoleActionType>.Send (EventName.ROLESTATE) != GameDefine.RoleActionType.E_Run) {
			if (isRightMove || isLeftMove) {
				return false;
			}
		}

		return true;
	}

	public bool isInBigSkill ()
	{
		// Expects a "Main Camera" carrying an FPSCameraController; m_IsDeltaShack is the big-skill
		// indicator.
		FPSCameraController cameraController = GameObject.Find ("Main Camera").GetComponent<FPSCameraController> ();
		if (cameraController.m_IsDeltaShack) {
			return true;
		}

		return false;
	}

	public void ClearLevelData ()
	{
		m_saveTriggerStep.Clear ();
	}

	public bool isInSaveTrigger (int step)
	{
		for (int i = 0; i < m_saveTriggerStep.Count; i++) {
			if (m_saveTriggerStep [i] == step) {
				return true;	
			}	
		}

		return false;
	}

	public void ShowGuide ()
	{
		// A new GuideAction is built for the current step on every show.
		guideAction = new GuideAction ();
		guideAction.start (getStep ());
	}

	public void setStep (int step)
	{
		m_step = step;
	}

	public int getStep ()
	{
		return m_step;
	}

	public static int getStepByID (int stepID)
	{
		// Rows are keyed 1..num(); the first row whose StepID matches gives its ID, and -1 means
		// no row matched.
		for (int i = 1; i < guide_manager.Instance().num()+1; i++) {
			int stepID_ = guide_manager.Instance ().getIntById (i.ToString (), "StepID");
			int step = guide_manager.Instance ().getIntById (i.ToString (), "ID");
			if (stepID_ == stepID) {
				return step;
			}
		}

		return -1;
	}

	public void GuideLevelPass (bool isPass)
	{
		// Set whether or not the level matches, so guides that check isFightScene stop after any
		// level end.
		m_isNoFight = true;
		// Acts only when the current step belongs to the level just played. On a pass, the first
		// row in table order with a higher level becomes the step and is saved; if there is none,
		// the step stays. Example: at levelNum 3 with rows at levels 3, 3, 4, the level-4 row is
		// chosen. On a fail, the saved step is reloaded.
		if (getLevelID () == GlobalLevelData.Instance.levelNum) {
			closeGuide ();
			if (isPass) {
				for (int i = 1; i < guide_manager.Instance().num()+1; i++) {
					int stepID = guide_manager.Instance ().getIntById (i.ToString (), "StepID");
					int step = guide_manager.Instance ().getIntById (i.ToString (), "ID");
					int level = guide_manager.Instance ().getIntById (i.ToString (), "level");
					if (level > GlobalLevelData.Instance.levelNum) {
						setStep (step);
						GuideSaveManager.Instance ().saveStep ();
						return;
					}
				}
			} else {
				GuideSaveManager.Instance ().loadSetp ();	
			}
		}
	}

	public int getSpecialType ()
	{
		return guide_manager.Instance ().getIntById (getStep ().ToString (), "specialType");
	}

	public int getGoID ()
	{
		return guide_manager.Instance ().getIntById (getStep ().ToString (), "GoID");
	}

	public int getStepID ()
	{
		return guide_manager.Instance ().getIntById (getStep ().ToString (), "StepID");
	}

	public int getLevelID ()
	{
		return guide_manager.Instance ().getIntById (getStep ().ToString (), "level");
	}

	public bool isSave ()
	{
		string saveState = guide_manager.Instance ().getIDByString (getStep (), "saveState");
		// Only the exact text "save" counts.
		if (saveState == "save") {
			return true;	
		}

		return false;
	}
	
	private void GuideSystemStateName (string name, string arg)
	{
		// State is recorded under the first '|'-separated part of arg; names that are not listed
		// are ignored.
		string[] temp = arg.Split ('|');
		switch (name) {
		case "State_JerricanBomb":
			GuideStateManager.Instance ().AddJerricanBomb (temp [0]);
			break;
		case "State_BillboardCanDrop":
			GuideStateManager.Instance ().AddBillboardCanDrop (temp [0]);
			break;
		case "State_enemyDie":
			GuideStateManager.Instance ().AddEnemyDie (temp [0]);
			break;
		}
	}

	private void GuideSystemEventName (string name, string arg)
	{
		// The current step's LogicType decides the routing. With 1, the show flag is cleared and
		// the event is matched as a start. With 2, the event closes an open guide or else starts
		// one. Other values drop the event.
		LogicType = guide_manager.Instance ().getIntById (getStep ().ToString (), "LogicType");
		switch (LogicType) {
		case 1:
			m_guideIsShow = false;
			GuideStartEvent (name, arg);
			break;
		case 2:
			if (m_guideIsShow) {
				GuideFinishEvent (name, arg);
			} else {
				GuideStartEvent (name, arg);
			}
			break;
		}  
	}

	private void GuideStartEvent (string name, string arg)
	{
		m_allStep = getStepAll ();
		// The first candidate in table order that passes wins, and the loop stops after it.
		for (int i = 0; i < m_allStep.Count; i++) {
			if (isShowGuide (name, arg, m_allStep [i])) {
				DataReportManager.instance.guideRecord (m_allStep [i]);
				// Recorded so that this row cannot fire again in the same level.
				m_saveTriggerStep.Add (m_allStep [i]);
				int goID = guide_manager.Instance ().getIntById (m_allStep [i].ToString (), "GoID");
				// guideNext moves the step to the row whose StepID equals GoID, so the lookups
				// below read the new step, not the matched row.
				guideNext (goID);

				//特殊处理
				int LogicType = guide_manager.Instance ().getIntById (getStep ().ToString (), "LogicType");
				// The local LogicType declared above shadows the field and belongs to the new
				// step.
				int specialType = guide_manager.Instance ().getIntById (getStep ().ToString (), "specialType");
				SpecialTypeFun (specialType);

				//开启tutorial生成按钮
				if (LogicType == 2) {
					// Lowers the hand, delays stopFire, remembers the triggering event and sets
					// the flag. It then unblocks the step's button and opens the UI.
					vp_GlobalEvent<bool>.Send (EventName.SET_HAND, false);
					TimerUtil.In (0.1f, stopFire);
					m_lastEventName = name;
					m_guideIsShow = true;
					vp_GlobalEvent<int>.Send("GuideButtonUnblock", getStep());
					ShowGuide ();
				}
				break;
			}	
		}
	}

	public bool isEventOk (string name, string arg, int step)
	{
		bool temp = false;
		// The expected arg is EventIDArg1, plus "|EventIDArg2" if that is non-empty, otherwise
		// "|EventIDArg3" if that is non-empty. Example: "A", "", "B" gives "A|B". A row with an
		// empty EventID matches any event.
		string[] str = arg.Split ('|');
		string EventID = guide_manager.Instance ().getIDByString (step, "EventID");
		string EventIDArg1 = guide_manager.Instance ().getIDByString (step, "EventIDArg1");
		string EventIDArg2 = guide_manager.Instance ().getIDByString (step, "EventIDArg2");
		string EventIDArg3 = guide_manager.Instance ().getIDByString (step, "EventIDArg3");
		string eventID = EventIDArg1;
		if (EventIDArg2 != string.Empty) {
			eventID = eventID + "|" + EventIDArg2;
		} else if (EventIDArg3 != string.Empty) {
			eventID = eventID + "|" + EventIDArg3;
		}
		if (EventID == name) {
			switch (EventID) {
			case "BloodZonePrecent":
				// The range is inclusive. Example: arg "x|50" against Arg1 "x", Arg2 "30", Arg3
				// "60" passes, because 30 ≤ 50 ≤ 60. The numbers go through int.Parse, which
				// throws on text that is not a number.
				if (str [0] == EventIDArg1 && int.Parse (str [1]) >= int.Parse (EventIDArg2) && int.Parse (str [1]) <= int.Parse (EventIDArg3)) {
					temp = true;
				}
				break;
			default:
				if (arg == eventID) {
					temp = true;
				}
				break;
			}
		} else if (EventID == string.Empty) {
			temp = true;
		}

		return temp;
	}

	public bool isStateOk (int step)
	{
		bool temp = false;
		string StateID = guide_manager.Instance ().getIDByString (step, "StateID");
		string StateID1 = guide_manager.Instance ().getIDByString (step, "StateID1");
		// An empty StateID always passes and an unknown StateID fails. The jerrican, billboard and
		// enemy checks pass only while that ID has not been recorded yet.
		switch (StateID) {
		case "":
			temp = true;
			break;
		case "State_JerricanBomb":
			if (!GuideStateManager.Instance ().isJerricanBomb (StateID1)) {
				temp = true;
			}
			break;
		case "State_BillboardCanDrop":
			if (!GuideStateManager.Instance ().isBillboardCanDrop (StateID1)) {
				temp = true;
			}
			break;
		case "State_enemyDie":
			if (!GuideStateManager.Instance ().isEnemyDie (StateID1)) {
				temp = true;
			}
			break;
		case "State_LevelUpWpn":
			if (GuideStateManager.Instance ().isLevelUpWpn == 1) {
				temp = true;
			}
			break;
		case "yet_send_diamond":
			// Also requires StateID1 to parse to 1.
			if (GuideStateManager.Instance ().isYetSendDiamond1 == 1 && int.Parse (StateID1) == 1) {
				temp = true;
			}
			break;
		case "yet_send_TimedWpn":
			if (GuideStateManager.Instance ().isYetSendTimedWpn == 1 && int.Parse (StateID1) == 1) {
				temp = true;
			}
			break;
		case "State_is_have_snipe":
			if (GuideStateManager.Instance ().getIsHaveSnipe ()) {
				temp = true;
			}
			break;
		case "State_is_wpn_star":
			if (GuideStateManager.Instance ().getIsWpnStar ()) {
				temp = true;
			}
			break;
		case "State_is_levelUp_equip":
			if (GuideStateManager.Instance ().isLevelUpEquip == 1) {
				temp = true;
			}
			break;
		case "SelectModeOver":
			if (GuideStateManager.Instance ().isSelectModeOver) {
				temp = true;
			}	
			break;
		case "State_haveGoldAK":
			temp = GuideStateManager.Instance ().isHaveYellowAK ();
			// A StateID1 of "no" inverts the ownership test, so the row fires only when the item
			// is missing.
			if (StateID1 == "no") {
				temp = !temp;
			}
			break;
		case "State_haveTerminator":
			temp = GuideStateManager.Instance().isHaveTerminator();
			if (StateID1 == "no") {
				temp = !temp;
			}
			break;
		case "State_haveGoldBLT":
			temp = GuideStateManager.Instance ().isHaveYellowM82A1 ();
			if (StateID1 == "no") {
				temp = !temp;
			}
			break;
		case "State_haveFeng":
			temp = GuideStateManager.Instance ().isHaveFQGift ();
			if (StateID1 == "no") {
				temp = !temp;
			}
			break;
		case "State_haveLong":
			temp = GuideStateManager.Instance ().isHaveDRAGON ();
			if (StateID1 == "no") {
				temp = !temp;
			}
			break;
		case "State_IsAssistAaim":
			temp = PlayerDataManager.GetInstance().m_SaveIsAssistAaim;
			if (StateID1 == "no") {
				temp = !temp;
			}
			break;
		case "max_level":
			// Passes only when StateID1 equals the saved maximum level exactly.
			if (int.Parse (StateID1) == SaveManager.Instance.GetMaxLevel ()) {
				temp = true;
			}
			break;
		case "State_skill_is_CD":
			temp = GuideStateManager.Instance ().isSkillCD ();
			break;
		case "State_notCrouch":
			temp = GuideStateManager.Instance ().isNotCrouchStatus ();
			break;
		default:
			break;
		}

		return temp;
	}

	public bool isShowGuide (string name, string arg, int step)
	{
		// && short-circuits, so the state and movement lookups run only for rows whose event
		// matched.
		if (isEventOk (name, arg, step) && isStateOk (step) && !m_guideIsShow && isMoveCheck (step)) {
			return true;
		}

		return false;
	}
		
	public List<int> getStepAll ()
	{
		// Collects the rows that share the current StepID, in table order; specialType 15 rows
		// stay eligible even after they have triggered.
		List<int> guideList = new List<int> ();
		for (int i = 1; i < guide_manager.Instance().num()+1; i++) {
			int stepID_ = guide_manager.Instance ().getIntById (i.ToString (), "StepID");
			int step = guide_manager.Instance ().getIntById (i.ToString (), "ID");
			int specialType = guide_manager.Instance ().getIntById (i.ToString (), "specialType");
			if (stepID_ == getStepID ()) {
				if (specialType == 15 || !isInSaveTrigger (step)) {
					guideList.Add (step);
				}
			}
		}

		return guideList;
	}

	public void guideNext (int StepID)
	{
		// The first row with a matching StepID becomes the step; if no row matches, the step is
		// left as it is.
		for (int i = 1; i < guide_manager.Instance().num()+1; i++) {
			int step = guide_manager.Instance ().getIntById (i.ToString (), "ID");
			int stepID = guide_manager.Instance ().getIntById (i.ToString (), "StepID");
			if (StepID == stepID) {
				setStep (step);
				// isSave reads the row that was just set, not the previous one.
				if (isSave ()) {
					GuideSaveManager.Instance ().saveStep ();
				}
				break;
			}
		}
	}

	public void SpecialTypeFun (int type)
	{
		// For 401–403 the type doubles as the item ID: one item is granted only when none is held.
		// 401 also sets m_grenadeGuide. Types that are not listed have no effect.
		switch (type) {
		case 1:
			m_level1BossIsShow = true;
			break;
		case 2:
			PlayerDataManager.GetInstance ().m_gameState = GameDefine.E_GameState.E_God;//无敌
			break;
		case 8:
			vp_GlobalEvent<bool>.Send (EventName.SET_ZHUNXIN, true);
			break;
		case 9:
			vp_GlobalEvent<bool>.Send (EventName.SET_ZHUNXIN, false);
			break;
		case 14:
			startGlobal ();
			break;
		case 21:
			vp_GlobalEvent<bool>.Send (EventName.SET_HAND, false);
			break;
		case 401:
			m_grenadeGuide = true;
			if (ItemManager.instance.getItemNumById (type) <= 0) {
				ItemManager.instance.AddItem (type, 1);
				vp_GlobalEvent.Send (EventName.PLAYERDATACHANGE);
			}
			break;
		case 402:
		case 403:
			if (ItemManager.instance.getItemNumById (type) <= 0) {
				ItemManager.instance.AddItem (type, 1);
				vp_GlobalEvent.Send (EventName.PLAYERDATACHANGE);
			}
			break;
		} 
	}

	public void SpecialTypeFunEnd ()
	{
		// Runs before the guide closes, so it reads the specialType of the step being finished;
		// only type 13 acts.
		int type = Instance ().getSpecialType ();
		switch (type) {
		case 13:
			vp_GlobalEvent<bool>.Send (EventName.UPDATE_BACK_HAND, true);
			break;
		} 
	}

	private void GuideFinishEvent (string name, string arg)
	{
		string closeUIEvent = guide_manager.Instance ().getIDByString (getStep (), "closeUIEvent");
		string closeUIEventArg1 = guide_manager.Instance ().getIDByString (getStep (), "closeUIEventArg1");
		// Both the event name and its first arg must match the row's close event.
		if (name == closeUIEvent && arg == closeUIEventArg1) {
			SpecialTypeFunEnd ();
			m_guideIsShow = false;
			guideAction.CloseGuide ();
			// Re-enters GuideSystemEventName with the flag already cleared, so the next guide can
			// start from this same notification.
			vp_GlobalEvent<string,string>.Send ("GuideSystemEventName", "NowGuideFinish", string.Empty); 
			vp_GlobalEvent<bool>.Send (EventName.SET_HAND, true);
		}
	}

	private void receiveGuideEvent ()
	{
		// When the guide switch is off, no handlers are registered and no guide runs.
		if (m_isOpen) {
			vp_GlobalEvent<string,string>.Register ("GuideSystemEventName", GuideSystemEventName);
			vp_GlobalEvent<string,string>.Register ("GuideSystemStateName", GuideSystemStateName);
		}
	}

}
