/*
 * Two copies of this component run the item_1 and item_2 buttons under itemManager. item_1 counts
 * item 402 and fires the RPG (type 1); item_2 counts item 401 and throws the grenade (type 2).
 * Global events registered in Awake reach every copy, so each handler checks gameObject.name
 * before acting. A press sends an aim event, and TakeItem (reached through the UITAKE events)
 * holds the item and starts a two-second throw ring that fires on its own when empty.
 * throwGrenades then ends the hold, records statistics and starts an m_CD-second cooldown.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

	/// <summary>
	/// 玩家投掷(火箭弹，手雷)
	/// </summary>
	public class ThrowGrenades:MonoBehaviour{

		private GameObject m_warningEffect;//警告物
		private ObscuredFloat m_coolingUpdateTime;//冷却时间
		private ObscuredFloat m_throwUpdateTime;//投掷计时
		private UnityEngine.UI.Image m_coolingProgress;//冷却进度条
		private UnityEngine.UI.Image m_throwProgress;//投掷进度条
		private GameObject m_crossHair;//非瞄准器
		private GameObject m_fireCrossHair;//瞄准器
		public CrossHairSight m_crossHairSight;
		private AddBulletButtonPress m_addBulletScript;
		private bool m_isCatchGrenades;//是否拿取了手雷或火箭弹
		/// <summary>
		/// Persistent counts: m_itemNum1 comes from item 402 and m_itemNum2 from item 401, unless a
		/// battle buff pins them at 999.
		/// </summary>
		private ObscuredInt m_itemNum1;
		private ObscuredInt m_itemNum2;
		/// <summary>
		/// Temporary pickups added by ADDTEMPITEM. minItemNum spends these before touching the
		/// inventory, and the labels show them as "+N".
		/// </summary>
		private ObscuredInt m_itemTempNum1 = 0,m_itemTempNum2 = 0;//临时道具
		private GameObject m_line;//手雷线
		/// <summary>
		/// Set by TouchItem from the button's type argument, then read by TakeItem, throwGrenades
		/// and the progress and cancel paths.
		/// </summary>
		private ObscuredInt m_itemType;//1为rpg，2为手雷
		private bool m_isCoolingTime;//是否冷却
		private ThrowGrenades m_throwGrenades1,m_throwGrenades2;
		private UnityEngine.UI.Text tempItemText_1,tempItemText_2;
		private GameObject addTempItemEffect_1,addTempItemEffect_2;
		private CrouchButtonPress m_crouchScript;

		/// <summary>
		/// Seconds for the cooldown ring in coolingProgressAction, also passed as the boss-mode
		/// public cooldown.
		/// </summary>
		int m_CD = 3;//冷却总时间
		/// <summary>
		/// When false, TouchItem ignores presses; only SetButtonStatus changes it.
		/// </summary>
		private bool m_isShowButton = true;

		void Awake()
		{
			// Every copy subscribes to every event, and OnDestroy must unregister the same set so
			// no handler outlives this object.
			vp_GlobalEvent.Register (EventName.GRENADERBOOM, CancelWaring);
			vp_GlobalEvent.Register (EventName.GRENADE_THROWOUT, minGrenadeNum);
			vp_GlobalEvent.Register (EventName.GRENADE_GIVEUP, cancelThrowGrenades);
			vp_GlobalEvent.Register (EventName.RPG_GIVEUP,cancelRPG);
			vp_GlobalEvent.Register (EventName.PLAYERDATACHANGE,updateItemNum);
			vp_GlobalEvent.Register (EventName.UITAKEGRENADE,UITakeGrenade);
			vp_GlobalEvent.Register (EventName.UITAKERPG,UITakeRPG);
			vp_GlobalEvent.Register (EventName.UITHROWGRENADE,UIThrowGrenade);
			vp_GlobalEvent.Register (EventName.UITHROWRPG,UIThrowRPG);
			vp_GlobalEvent<int>.Register (EventName.ADDTEMPITEM,AddTempItem);
		}

		void OnDestroy()
		{
			vp_GlobalEvent.Unregister (EventName.GRENADERBOOM, CancelWaring);
			vp_GlobalEvent.Unregister (EventName.GRENADE_THROWOUT, minGrenadeNum);
			vp_GlobalEvent.Unregister (EventName.GRENADE_GIVEUP, cancelThrowGrenades);
			vp_GlobalEvent.Unregister (EventName.RPG_GIVEUP,cancelRPG);
			vp_GlobalEvent.Unregister (EventName.PLAYERDATACHANGE,updateItemNum);
			vp_GlobalEvent.Unregister (EventName.UITAKEGRENADE,UITakeGrenade);
			vp_GlobalEvent.Unregister (EventName.UITAKERPG,UITakeRPG);
			vp_GlobalEvent.Unregister (EventName.UITHROWGRENADE,UIThrowGrenade);
			vp_GlobalEvent.Unregister (EventName.UITHROWRPG,UIThrowRPG);
			vp_GlobalEvent<int>.Unregister (EventName.ADDTEMPITEM,AddTempItem);
		}
		
		/// <summary>
		/// Looks up UI parts by fixed hierarchy paths, so a renamed or missing object makes these
		/// lines throw. Both copies resolve the same sibling references, m_throwGrenades1 and
		/// m_throwGrenades2.
		/// </summary>
		void Start(){

			m_isCatchGrenades = false;
			m_isCoolingTime = false;
			m_coolingUpdateTime = 0f;
			m_throwUpdateTime = 0f;
			Transform joystickTf = GameObject.Find("joyStickControl").transform;
			m_throwProgress = joystickTf.Find("Crosshair/CrouchCrosshair/grenadesProgress").GetComponent<UnityEngine.UI.Image>();
			m_crossHair = joystickTf.Find("Crosshair/CrouchCrosshair/crossHairImage").gameObject;
			m_addBulletScript = joystickTf.Find("addBulletButton").GetComponent<AddBulletButtonPress>();
			m_fireCrossHair = joystickTf.transform.Find("Crosshair/FireCrosshair/CrosshairImage").gameObject;
			m_crossHairSight = GameObject.Find("Main Camera").GetComponent<CrossHairSight>();
			m_throwGrenades1 = joystickTf.Find("itemManager/item_1").GetComponent<ThrowGrenades>();
			m_throwGrenades2 = joystickTf.Find("itemManager/item_2").GetComponent<ThrowGrenades>();
			addTempItemEffect_1 = joystickTf.Find("itemManager/item_1/ef_daojushiqu").gameObject;
			addTempItemEffect_2 = joystickTf.Find("itemManager/item_2/ef_daojushiqu").gameObject;
			tempItemText_1 = joystickTf.Find("itemManager/item_1/TempText").GetComponent<UnityEngine.UI.Text>();
			tempItemText_2 = joystickTf.Find("itemManager/item_2/TempText").GetComponent<UnityEngine.UI.Text>();
			m_crouchScript = joystickTf.Find("crouchButton").GetComponent<CrouchButtonPress>();
			// With buff 608 the RPG count stays at 999 and is never read from the inventory.
			// updateItemNum and minItemNum honour the same buff, and buff 607 does the same for
			// the grenade.
			if(PlayerDataManager.GetInstance().m_battlebuffID == 608)
			{
				m_itemNum1 = 999;
			}
			else
			{
				m_itemNum1 = ItemManager.instance.getItemNumById(402);
			}
			if(PlayerDataManager.GetInstance().m_battlebuffID == 607)
			{
				m_itemNum2 = 999;
			}
			else
			{
				m_itemNum2 = ItemManager.instance.getItemNumById(401);
			}
			// Takes the digits after the last underscore, e.g. "item_2" gives LastIndexOf 4,
			// Substring(5) "2", then 2. A name without a numeric suffix makes int.Parse throw.
			string itemName = gameObject.name;
			string tmpstr = itemName.Substring(itemName.LastIndexOf("_") + 1);
			int msgInt = int.Parse(tmpstr);
			refreshItemNum(msgInt);
			// Only item_2 can start hidden; item_1 keeps the default m_isShowButton of true.
			if(gameObject.name == "item_2")
			{
				if(ButtonUnblock.Instance().GetIsShow("item_2"))
				{
					SetButtonStatus(true);
				}
				else
				{
					SetButtonStatus(false);
				}
			}
		}

		/// <summary>
		/// 投掷物的临时获得道具 手雷
		/// </summary>
		/// <param name="itemID">道具id</param>
		private void  AddTempItem(int itemID)
		{
			// Both copies receive each pickup, and both raise their own temp counter for that id.
			// The pickup effect is switched off by a TimerUtil callback after a delay of 1.
			if(itemID == 402)
			{
				m_itemTempNum1 = m_itemTempNum1 + 1;
				addTempItemEffect_1.SetActive(true);
				TimerUtil.In(1, delegate
				             {
					addTempItemEffect_1.SetActive(false);
				});
			}
			if(itemID == 401)
			{
				m_itemTempNum2 = m_itemTempNum2 + 1;
				addTempItemEffect_2.SetActive(true);
				TimerUtil.In(1, delegate
				             {
					addTempItemEffect_2.SetActive(false);
				});
			}
			refreshItemNum(itemID);
		}

		/// <summary>
		/// The grenade is deducted here, on GRENADE_THROWOUT, because throwGrenades deducts only
		/// for the RPG.
		/// </summary>
		private void minGrenadeNum()
		{
			if(gameObject.name == "item_2")
			{
				minItemNum(401);
			}
		}

		//通知道具数量改变
		private void updateItemNum()
		{
			// Reloads inventory counts on PLAYERDATACHANGE except where a buff pins them, then
			// redraws the same labels as refreshItemNum.
			if(PlayerDataManager.GetInstance().m_battlebuffID != 608)
			{
				m_itemNum1 = ItemManager.instance.getItemNumById(402);
			}
			if(PlayerDataManager.GetInstance().m_battlebuffID != 607)
			{
				m_itemNum2 = ItemManager.instance.getItemNumById(401);
			}

			if(gameObject.name == "item_1")
			{
				transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = m_itemNum1.ToString();
				tempItemText_1.text = "+" + m_itemTempNum1.ToString();
				tempItemText_1.gameObject.SetActive(m_itemTempNum1 >= 1);
			}
			else if(gameObject.name == "item_2")
			{
				transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = m_itemNum2.ToString();
				tempItemText_2.text = "+" + m_itemTempNum2.ToString();
				tempItemText_2.gameObject.SetActive(m_itemTempNum2 >= 1);
			}
		}

		//通知道具减少
		private void minItemNum(ObscuredInt itemID)
		{
			// With the matching buff, nothing is taken from the inventory, but the local count
			// still drops below 999 further down.
			if((itemID == 401 && PlayerDataManager.GetInstance().m_battlebuffID == 607) || (itemID == 402 && PlayerDataManager.GetInstance().m_battlebuffID == 608))
			{
			}
			else
			{
				// Temp items go first and return early, e.g. m_itemTempNum2 = 2 becomes 1 while
				// m_itemNum2 is unchanged.
				if (itemID == 402 && m_itemTempNum1 > 0)
				{
					m_itemTempNum1 = m_itemTempNum1 - 1;
					refreshItemNum(itemID);
					return;
				}
				if (itemID == 401 && m_itemTempNum2 > 0)
				{
					m_itemTempNum2 = m_itemTempNum2 - 1;
					refreshItemNum(itemID);
					return;
				}
				// With no temps left, one unit is removed from inventory through an object info
				// with objectNum -1, and daily use is raised by one. If the inventory is already 0
				// this is skipped, but the local count below still drops. Example: inventory 3
				// gives m_itemNum2 = 2.
				if(ItemManager.instance.getItemNumById(itemID) > 0)
				{
					GameDefine.ObjectInfo info;
					info.objectType = GameDefine.EN_ObjectType.ObjectItem;
					info.objectNum = -1;
					info.objectId = itemID;
					AddObjectManager.Instance.AddObjectByObjectInfo(info,16);
					SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_useItem, 1);
				}
			}
			if(itemID == 402)
				m_itemNum1 = m_itemNum1 - 1;
			else if(itemID == 401)
				m_itemNum2 = m_itemNum2 - 1;
			refreshItemNum(itemID);
		}

		/// <summary>
		/// Chooses the label from this object's name, not from itemID. The "+N" temp label is shown
		/// only when N is at least 1.
		/// </summary>
		private void refreshItemNum(ObscuredInt itemID)
		{
			if(gameObject.name == "item_1")
			{
				transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = m_itemNum1.ToString();
				tempItemText_1.text = "+" + m_itemTempNum1.ToString();
				tempItemText_1.gameObject.SetActive(m_itemTempNum1 >= 1);
			}
			else if(gameObject.name == "item_2")
			{
				transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = m_itemNum2.ToString();
				tempItemText_2.text = "+" + m_itemTempNum2.ToString();
				tempItemText_2.gameObject.SetActive(m_itemTempNum2 >= 1);
			}
		}



		/// <summary>
		/// Time.deltaTime inside FixedUpdate gives the fixed step, so both rings advance once per
		/// physics step.
		/// </summary>
		void FixedUpdate(){
			if(m_isCoolingTime){
				coolingProgressAction();
			}
			if(m_isCatchGrenades){
				// The throw ring is frozen while the grenade guide runs, so it cannot fire on its
				// own during the tutorial.
				if(!GuideSystem.m_grenadeGuide){
					throwProgressAction();
				}
				// The warning marker follows the sight point and is visible only while the sight
				// is on floor.
				if(m_warningEffect){
					m_warningEffect.transform.position = m_crossHairSight.GetSightPoint();
					if(m_crossHairSight.IsFloor()){
						m_warningEffect.SetActive(true);
					}else{
						m_warningEffect.SetActive(false);
					}
				}
			}
		}
		
		private void delayTouchRPG(){
		}



		/// <summary>
		/// 玩家通过按钮触发自动拿出物品或投掷
		/// </summary>
		public void TouchItem(int type){
			// Presses are ignored while the button is hidden or a reload is in progress. The
			// available amount is inventory plus temporary items.
			if(m_isShowButton && !m_addBulletScript.getAddBulletStatus()){
				m_itemType = type;
				int itemNum;
				if(type == 1){
					itemNum = m_itemNum1 + m_itemTempNum1;
					//触发一次新手引导 
					vp_GlobalEvent<int>.Send("GUIDE_FINISH", 28);
					vp_GlobalEvent<string,string>.Send("GuideSystemEventName","ClickButton","item_1");
				}else{
					itemNum = m_itemNum2 + m_itemTempNum2;
					vp_GlobalEvent<int>.Send("GUIDE_FINISH", 26);
					vp_GlobalEvent<string,string>.Send("GuideSystemEventName","ClickButton","item_2");
				}


				if(itemNum > 0)
				{
					// If the other button's copy is holding its item, this press sends a fire
					// event straight away, before the cooldown check. For type 2 while item_1
					// holds, that is GRENADE_FIRE at the sight point; for type 1 while item_2
					// holds, it is RPG_FIRE.
					if(type == 2 && m_throwGrenades1.GetIsCatchGrenades()){
						vp_GlobalEvent<Vector3>.Send(EventName.GRENADE_FIRE,m_crossHairSight.GetSightPoint());
					}else if(type == 1 && m_throwGrenades2.GetIsCatchGrenades()){
						vp_GlobalEvent.Send(EventName.RPG_FIRE);
					}else {
						// During cooldown a press does nothing. While holding, a second press
						// fires. Otherwise the aim event is sent, unless the RUNSTATE query
						// returns true.
						if(!m_isCoolingTime){
							if(m_isCatchGrenades){
								if(type == 2){
									vp_GlobalEvent<Vector3>.Send(EventName.GRENADE_FIRE,m_crossHairSight.GetSightPoint());
								}				
								if(type == 1){
									vp_GlobalEvent.Send(EventName.RPG_FIRE);
								}
							}else{
								if(!vp_GlobalEventReturn<bool>.Send(EventName.RUNSTATE)){
									if(m_itemType == 1){
										// The RPG aim also forces crouch. In boss mode the public
										// cooldown is set with false here and with true in
										// throwGrenades.
										m_crouchScript.setCrouchStatus(true);
										vp_GlobalEvent.Send(EventName.RPG_AIM);
										if(GlobalLevelData.Instance.IsBossCLG()){
											BossCLGGameMgr.Instance.SetPublicCD(m_CD, false);
										}
									}else if(m_itemType == 2){
										vp_GlobalEvent.Send(EventName.GRENADE_AIM);
										if(GlobalLevelData.Instance.IsBossCLG()){
											BossCLGGameMgr.Instance.SetPublicCD(m_CD, false);
										}
									}
								}
							}
						}
					}
				}else if(!GlobalLevelData.Instance.IsRobotMode()){
					switch(type)
					{
					case 1:
						{
							DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT;
							DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_ItemPre, 16);
							PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Item);
							break;
						}
					case 2:
						{
							DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT;
							DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_ItemPre, 16);
							PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Item);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// 拿起物品
		/// </summary>
		private void TakeItem(){
			// The warning marker is created once and then reused, since CancelWaring only hides
			// it. The throw ring restarts full, and the aiming crosshair replaces the normal one.
			Vector3 sightPoint = m_crossHairSight.GetSightPoint();
			if(!m_warningEffect){
				m_warningEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADE_WARNING_GREEN,sightPoint,Quaternion.identity);
			}
			m_warningEffect.SetActive(true);
			m_warningEffect.transform.position = sightPoint;
			m_isCatchGrenades = true;
			m_throwProgress.fillAmount = 1;
			m_throwUpdateTime = 0;
			m_crossHair.SetActive(false);
			m_fireCrossHair.SetActive(true);
			if(m_itemType == 2){
				// A new grenade line is created on each take, and throwGrenades or a cancel
				// removes it.
				m_line = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GRENADELINE,Vector3.zero,Quaternion.Euler(Vector3.zero));
			}
		}

		/// <summary>
		/// 由UI触发拿起火箭弹
		/// </summary>
		private void UITakeRPG()
		{
			// Only item_1 reacts, and it calls TakeItem on the copy found at itemManager/item_1.
			if(gameObject.name == "item_1")
			{
				m_throwGrenades1.TakeItem();
			}
		}

		private void UITakeGrenade()
		{
			if(gameObject.name == "item_2")
			{
				m_throwGrenades2.TakeItem();
			}
		}

		private void UIThrowRPG()
		{
			if(gameObject.name == "item_1")
			{
				m_throwGrenades1.throwGrenades(1);
			}
		}

		private void UIThrowGrenade()
		{
			if(gameObject.name == "item_2")
			{
				m_throwGrenades2.throwGrenades(2);
			}
		}

		/// <summary>
		/// 玩家投放物品
		/// </summary>
		public void throwGrenades(ObscuredInt type){
			// Does nothing unless an item is held. The RPG is deducted here with id 402, and
			// grenade stock is handled by minGrenadeNum.
			if(m_isCatchGrenades){

				if(type == 1){
					//火箭需要统计，手雷在另一个脚本统计
					minItemNum(402);
				}
				m_crossHair.SetActive(true);
				m_fireCrossHair.SetActive(false);
				m_isCatchGrenades = false;
				m_throwProgress.fillAmount = 0;

				if(m_itemType == 1){//rpg统计
					GameStatistics.addRPGCount(1);
				}else if(m_itemType == 2){
					// m_line exists here because TakeItem created it for type 2.
					ResoucesLoading.Instance.Remove(m_line.transform);//手雷统计在另一个脚本进行的
					GameStatistics.addGreanadeCount(1);
				}

				// The cooldown flag and m_coolingProgress are set together, so
				// coolingProgressAction never runs before the ring image is found.
				m_isCoolingTime = true;
				m_coolingUpdateTime = 0;
				m_coolingProgress = transform.Find("item_progress").GetComponent<UnityEngine.UI.Image>();
				m_coolingProgress.fillAmount = 1;

				if(GlobalLevelData.Instance.IsBossCLG()){
					BossCLGGameMgr.Instance.SetPublicCD(m_CD, true);
				}
			}
		}

		/// <summary>
		/// 取消投放手雷
		/// </summary>
		public void cancelThrowGrenades(){
			// Only item_2 handles a grenade give-up. It hides the marker and, if holding, restores
			// the crosshairs, removes the line, stops the marker's sound and clears the holding
			// and cooling flags.
			if(gameObject.name == "item_2"){
				CancelWaring ();
				if(m_isCatchGrenades){
					m_crossHair.SetActive(true);
					m_fireCrossHair.SetActive(false);

					if(m_line){
						ResoucesLoading.Instance.Remove(m_line.transform);//删除手雷线
					}
					if (m_warningEffect!=null)
					{
						AudioSource audioSource = m_warningEffect.GetComponent<AudioSource>();
						if (audioSource!=null)
						{
							audioSource.Stop();
						}
					}
					m_isCatchGrenades = false;
					m_isCoolingTime = false;
					m_throwProgress.fillAmount = 0;
				}
			}
		}

		/// <summary>
		/// 取消投放rpg
		/// </summary>
		public void cancelRPG(){
			// Only item_1 handles an RPG give-up, with the same reset but no sound stop.
			if(gameObject.name == "item_1"){
				CancelWaring ();
				if(m_isCatchGrenades){
					m_crossHair.SetActive(true);
					m_fireCrossHair.SetActive(false);

					if(m_itemType == 1){

					}else if(m_itemType == 2 && m_line){
						ResoucesLoading.Instance.Remove(m_line.transform);//删除手雷线
					}
					m_isCatchGrenades = false;
					m_isCoolingTime = false;
					m_throwProgress.fillAmount = 0;
				}
			}
		}

		/// <summary>
		/// 投掷物品转圈
		/// </summary>
		private void throwProgressAction(){
			// The fill falls from 1 to 0 over two seconds, e.g. 0.5 s gives Lerp(1, 0, 0.25) =
			// 0.75. Lerp clamps at 0, so the fire event is sent on every step until
			// m_isCatchGrenades is cleared.
			m_throwUpdateTime += Time.deltaTime;
			float fill = Mathf.Lerp(1f, 0f, (float)m_throwUpdateTime / 2);
			m_throwProgress.fillAmount = fill;
			
			if(m_throwProgress.fillAmount <= 0){
				if(m_itemType == 2){
					//自动扔出去 方法是一样的
					vp_GlobalEvent<Vector3>.Send(EventName.GRENADE_FIRE,m_crossHairSight.GetSightPoint());
				}				
				if(m_itemType == 1){
					vp_GlobalEvent.Send(EventName.RPG_FIRE);
				}
			}
		}

		/// <summary>
		/// 投掷冷却转圈
		/// </summary>
		private void coolingProgressAction(){
			// With m_CD = 3, 1.5 s gives a fill of 0.5, and at 3 s the fill reaches 0 and the
			// cooldown ends.
			m_coolingUpdateTime += Time.deltaTime;
			float fill = Mathf.Lerp(1f, 0f, (float)m_coolingUpdateTime / m_CD);
			m_coolingProgress.fillAmount = fill;
			
			if(m_coolingProgress.fillAmount <= 0){
				m_isCoolingTime = false;
			}		
		}

		/// <summary>
		/// 获取当前的物品类型：1为rpg，2为手雷
		/// </summary>
		/// <returns>The item type.</returns>
		public int GetThrowType(){
			// TouchItem reads the holding state of the other copy through GetIsCatchGrenades to
			// decide a cross-button fire.
			return m_itemType;
		}

		/// <summary>
		/// 是否拿取物品
		/// </summary>
		/// <returns><c>true</c> if this instance is catch grenades; otherwise, <c>false</c>.</returns>
		public bool GetIsCatchGrenades(){
			return m_isCatchGrenades;
		}

		private void CancelWaring () {
			// Hides the marker without destroying it, so TakeItem can show it again.
			if(m_warningEffect){
				m_warningEffect.SetActive(false);
			}
		}
		
		//设置这个按钮的状态
		public void SetButtonStatus(bool buttonStatus)
		{
			// Hiding sets every part's alpha to 0 and turns off interactable, so the button keeps
			// its layout but cannot be pressed. m_isShowButton also blocks TouchItem.
			m_isShowButton = buttonStatus;
			Color teleportColor;
			if(m_isShowButton)
			{
				teleportColor = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				teleportColor = new Color(1f, 1f, 1f, 0f);
			}
			GetComponent<UnityEngine.UI.Button>().interactable = buttonStatus;
			GetComponent<UnityEngine.UI.Image>().color = teleportColor;
			transform.Find("Image").GetComponent<UnityEngine.UI.Image>().color = teleportColor;
			transform.Find("item_progress").GetComponent<UnityEngine.UI.Image>().color = teleportColor;
			transform.Find("Text").GetComponent<UnityEngine.UI.Text>().color = teleportColor;
		}

}
