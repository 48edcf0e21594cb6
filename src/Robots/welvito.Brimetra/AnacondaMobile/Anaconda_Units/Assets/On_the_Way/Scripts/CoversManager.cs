/*
 * Keeps one scene-wide registry of cover positions and hands out standing slots on them to the
 * player and to AI robots. AddSceneCovers must run after Awake, because Awake caches the Animator
 * that sets target height. It reads SceneCover components under the "barrier", "barrierAI" and
 * "barrierActor" objects and builds CoverPointEntry lists kept sorted by tag, one per team
 * (player, enemy, box); the level configuration decides which barrier covers go into the player
 * list. Callers then pick a list by team, claim or release one of four sub-points per entry by
 * owner id, walk the player list back and forth with getNextItem, and query nearby or free covers
 * to steer or warn robots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoversManager : MonoBehaviour
{
	/// <summary>
	/// Owner id that getNextItem uses when it claims a sub-point on the player's behalf.
	/// </summary>
	public const string PlayerIDForCover = "Player";

	/// <summary>
	/// AddSceneCover reads this transform's height, so AddSceneCovers must not run before Awake has
	/// cached it.
	/// </summary>
	protected Animator m_animator;

	public static CoversManager Instance{
		get{
			return m_instance;
		}
	}

	/// <summary>
	/// Position in the player list last chosen by getNextItem; getCurItem reads it without a range
	/// check.
	/// </summary>
	private int _curIndex;
	
	public int curIndex {
		get { return _curIndex; }
		set { _curIndex = value; }
	}
	

	/// <summary>
	/// Sent with the direction in the event raised by the RunDir setter.
	/// </summary>
	public int m_RoleID;

	private static CoversManager m_instance;

	private string chijiLevelId = string.Empty;

	/// <summary>
	/// Maps the string form of each "barrier" cover's tag to that cover and is used to resolve the
	/// player's configured tags. It is filled once, on the first AddSceneCovers call; Hashtable.Add
	/// throws on a duplicate key, so two covers sharing a tag stop the fill.
	/// </summary>
	private readonly Hashtable m_barriers = new Hashtable();
	/// <summary>
	/// Holds every "barrier" cover in sort order, while the player entry list holds only configured
	/// covers, so the same index can point at different covers in the two lists.
	/// </summary>
	private readonly List<SceneCover> _selfBarries = new List<SceneCover>();
	private readonly List<SceneCover> _secondBarries = new List<SceneCover>();
	private readonly List<SceneCover> _enemybarriers = new List<SceneCover>();

	private void Awake()
	{
		m_instance = this;

		m_animator = GetComponent<Animator> ();
	}

	/// <summary>
	/// Entry lists per team (player, enemy, box), each kept sorted by index through AddByTag;
	/// GetCoverList picks among them.
	/// </summary>
	private List<CoverPointEntry> m_endPosList = new List<CoverPointEntry>();
	private readonly List<CoverPointEntry> _endPosList_enemy = new List<CoverPointEntry>();
	private List<CoverPointEntry> m_SecondPosList = new List<CoverPointEntry>();
	/// <summary>
	/// Step direction for getNextItem: 1 moves forward, -1 moves back, and any other value makes it
	/// stay on the current entry.
	/// </summary>
	public int runDir = 1;

	public int RunDir
	{
		get
		{
			return runDir;
		}
		set
		{
			// Only this setter raises the direction event; getNextItem assigns the field directly,
			// so its reversals send no event.
			runDir = value;
			vp_GlobalEvent<Single,Int32>.Send(EventName.ROLEACTIONDIR,runDir,m_RoleID);
		}
	}

	//得到起跳点current的距离
	public float GetCurrentDis(int idx)
	{
		CoverPointEntry current = getItemByIndex (idx);

		// With a level forward axis, a cover of z scale 2 at height 0 and an animator at height 1
		// give an offset of 1.5 forward and 1 up, so the distance is about 1.80.
		float currentDis = Mathf.Abs (Vector3.Distance (current.targetPosition, current.targetTransform.position));
		return currentDis;
	}

	//设置游戏场景可移动的点加入m_barriers中
	public void AddSceneCovers()
	{
		if (m_barriers.Count == 0) 
		{
			GameObject barriersObj = GameObject.Find ("barrier");
			if (barriersObj == null)
			{
				LogSystem.Logger.LogError("barrier is null !");
				return;
			}

			// Passing true includes inactive children; Array.Sort orders them by SceneCover's own
			// comparison.
			SceneCover[] sceneCovers = barriersObj.transform.GetComponentsInChildren<SceneCover>(true);
			Array.Sort(sceneCovers);

			for (int i = 0; i < sceneCovers.Length; i++)
			{
				m_barriers.Add(sceneCovers[i].m_tag + "", sceneCovers[i]);

				_selfBarries.Add (sceneCovers[i]);
			}
		}

		// Enemy entries and covers are rebuilt on every call; if "barrierAI" is missing they stay
		// empty and no error is logged.
		_endPosList_enemy.Clear();
		_enemybarriers.Clear();
		if (_enemybarriers.Count == 0)
		{
			GameObject barriersObj = GameObject.Find("barrierAI");
			if (barriersObj != null)
			{
				SceneCover[] sceneCovers = barriersObj.transform.GetComponentsInChildren<SceneCover>(true);
				Array.Sort(sceneCovers);

				foreach (SceneCover cover in sceneCovers)
				{
					_enemybarriers.Add(cover);
					AddSceneCover(cover.m_tag, cover, EnemyModel.E_TEAM.Enemy);
				}
			}
		}

		if (GlobalLevelData.Instance.IsBossCLG())
		{
			_secondBarries.Clear();
			GameObject barriersObj2 = GameObject.Find("barrierActor");	
	
			if (barriersObj2 == null)
			{
				LogSystem.Logger.LogError("_secondBarries is null !");
				// Returning here also skips rebuilding the player list below.
				return;
			}

			SceneCover[] sceneCovers = barriersObj2.transform.GetComponentsInChildren<SceneCover>(true);
			Array.Sort(sceneCovers);
			
			for (int i = 0; i < sceneCovers.Length; i++)
			{
				_secondBarries.Add (sceneCovers[i]);

				// The box entry list is not cleared first; AddByTag ignores tags that are already
				// present, so a repeat call adds no duplicates.
				SceneCover endCover = _secondBarries[i];
				AddSceneCover (endCover.m_tag, endCover, EnemyModel.E_TEAM.Box);
			}
		}

		// The player list is rebuilt from the configuration on each call, which drops any
		// sub-point claims it held.
		m_endPosList.Clear();

		CSVReader UpDataMsg = GlobalLevelData.Instance.GetLevelConfigData();

		string currentLevelId = EnemyBornManager.Instance.GetLevelConfigId();
		string  challengeId= string.Empty;

		// 如果是吃鸡就比对选中关卡的ID
		if(GlobalLevelData.Instance.IsPUBG())
		{
			// In PUBG mode the level id is swapped for the number of the chiji_level row whose
			// "id" matches it, counting from 1.
			for(int i = 1; i <= chiji_level.Instance().num();++i)
			{
				if(currentLevelId.Equals(chiji_level.Instance().getById(i.ToString(), "id")))
				{
					challengeId = i.ToString();
					break;
				}
			}
			currentLevelId = challengeId;
		}	

		// Each configured entry must name a tag held in m_barriers, because the Hashtable indexer
		// returns null for an unknown key.
		foreach (String index in UpDataMsg.getArrayById(currentLevelId, "player_move_point"))
		{
			SceneCover cover = (SceneCover)m_barriers[index];
			AddSceneCover(cover.m_tag, cover, EnemyModel.E_TEAM.Player);
		}
	}

	//加入运动cover类型到m_endPoslist列表中
	public virtual void AddSceneCover(int _value, SceneCover cover, EnemyModel.E_TEAM team)
	{
		CoversManager.CoverPointEntry item = new CoversManager.CoverPointEntry();

		Transform t = cover.transform;
		item.index = _value;
		// The target lies three quarters of the cover's z scale along its forward axis, for
		// example 1.5 units when the z scale is 2.
		item.targetPosition = t.position + t.forward * 1f * t.localScale.z / 4f * 3f;
		// Only the height is taken from the animator, so targets sit level with the character.
		item.targetPosition.y = m_animator.transform.position.y;
		item.ShouldStop = true;
		item.targetTransform = t;

		item.leftPoint = cover.LeftSubPoint;
		item.centerPoint = cover.CenterSubPoint;
		item.rightPoint = cover.RightSubPoint;
		item.addPoint = cover.AddSubPoint;
		item.healPoint = cover.HealSubPoint;


		AddByTag(item, team);
	}

	private void AddByTag(CoverPointEntry _value, EnemyModel.E_TEAM team)
	{
		// Keeps the list ascending by index and drops duplicates. With indexes [1,3,5], index 4 is
		// inserted before 5, giving [1,3,4,5], while a second 3 is ignored. The None team yields a
		// null list.
		List<CoverPointEntry> list = GetCoverList (team);

		if (list.Count > 0) 
		{

			for (int i = 0; i < list.Count; i++) 
			{
				if (list [i].index > _value.index) 
				{
					list.Insert (i, _value);
					return;
				} 
				else if(list [i].index == _value.index)
				{
					return;
				}
			}
				
			list.Add(_value);
		} 
		else 
		{
			list.Add(_value);
		}
	}

	public void AddEndItem(CoverPointEntry _value)
	{
		// Appends without the sorted insert, so the order by index holds only if callers add in
		// that order.
		m_endPosList.Add(_value);
	}

	public void DeleteEndItem(int _index)
	{
		m_endPosList.RemoveAt(_index);
	}

	public void RemoveAllEndItem()
	{
		m_endPosList.RemoveRange(0,m_endPosList.Count);
	}

	public CoverPointEntry getCurItem()
	{
		return m_endPosList[curIndex];
	}

	public int GetPosListCount()
	{
		return m_endPosList.Count;
	}

	public CoverPointEntry getItemByIndex(int _index)
	{
		return m_endPosList [_index];
	}

	public CoverPointEntry getNextItem(int _dir,int _index)
	{
		runDir = _dir;

        curIndex = _index;

		CoverPointEntry item = new CoverPointEntry();
		// An index outside the list returns null, and the fields keep the values just written.
		if (curIndex >= 0 && curIndex < m_endPosList.Count)
		{
			item = m_endPosList[curIndex];
		}
		else
		{
			return null;
		}

        // A single entry is returned as is, without reversing direction or claiming a sub-point.
        if (m_endPosList.Count == 1)
        {
            item = m_endPosList[curIndex];
            return item;
        }
	
		// Moves back and forth between the ends. With 3 entries, index 2 and direction 1 turns to
		// direction -1 and index 1; index 0 and direction -1 turns to direction 1 and index 1.
		if (runDir == 1)
		{
			if(curIndex + 1 > m_endPosList.Count - 1 )
			{							
				runDir *=-1;
				curIndex -=1;
				item = m_endPosList[curIndex];				
			}
			else
			{
				curIndex +=1;
				item = m_endPosList[curIndex];
			}
		}
		else if (runDir == -1)
		{
			if(curIndex -1 < 0)
			{
				runDir *=-1;
				curIndex +=1;		
				item = m_endPosList[curIndex];
			}
			else
			{
				curIndex -=1;
				item = m_endPosList[curIndex];
			}
		}
		else
		{
			item = m_endPosList[curIndex];
		}

		// The player claims a slot on the entry it moves to, taking the first free one in center,
		// left, right, add order.
		if (!item.HasOwner (PlayerIDForCover)) {
			item.UseSubPoint (PlayerIDForCover);
		}
		m_endPosList [curIndex] = item;
		return item;
	}

	public CoverPointEntry GetEnemyCover(int index)
	{
		if (index >= _endPosList_enemy.Count) 
		{
			Debug.LogWarning ("索引越界，对应index不存在");
		}

		// A newly constructed entry is returned whatever the index; an index past the enemy list
		// only adds a warning.
		return new CoverPointEntry ();
	}

	public CoverPointEntry GetSelfCover(int index)
	{
		// Past the end this returns a new entry, while a negative index makes the List indexer
		// throw.
		return index < m_endPosList.Count ? m_endPosList [index] : new CoverPointEntry ();
	}

	public Vector3 GetCoverCenterPointByIndex(int coverIndex, EnemyModel.E_TEAM team)
	{
		List<SceneCover> sceneCoversList = GetSceneCoverList (team);
		Vector3 coveCenterPos = Vector3.one;
		// The index counts scene covers in sort order, not entries; outside the list the result
		// stays Vector3.one.
		if(coverIndex < sceneCoversList.Count)
			coveCenterPos = sceneCoversList[coverIndex].CenterSubPoint.pos;
		
		return coveCenterPos;
	}

	public Quaternion GetCoverCenterRotationByIndex(int coverIndex, EnemyModel.E_TEAM team)
	{
		List<SceneCover> sceneCoversList = GetSceneCoverList (team);
		Quaternion coveCenterRota = new Quaternion();
		if(coverIndex < sceneCoversList.Count)
			coveCenterRota = sceneCoversList[coverIndex].CenterSubPoint.rota;
		
		return coveCenterRota;
	}

	/**
	 *  获取一个随机cover，未使用的cover
	 * */
	public int GetRandomCoverIndex(EnemyModel.E_TEAM team)
	{
		List<CoverPointEntry> coverList = GetCoverList (team);
		System.Random random = new System.Random ();
		int index = random.Next (0, coverList.Count);
		// Redraws while the drawn entry has no free slot and some other entry still has one; if
		// all are full, the first draw stands. The list must not be empty, or indexing the draw of
		// 0 throws.
		while(!coverList[index].IsEmpty() && coverList.Exists(cover => cover.IsEmpty()))
		{
			index = random.Next (0, coverList.Count);
		}
		return index;
	}

	/**
	 * 获取cover长度
	 * */
	public int GetCoverCount(EnemyModel.E_TEAM team)
	{
		List<CoverPointEntry> coverList = GetCoverList (team);

		return coverList.Count;
	}

	/**
	 *  市场列表里的item坐标，该坐标没有被使用
	 * */
	public Vector3 UseCoverSubPos(int coverIndex, EnemyModel.E_TEAM team, string ownerId, EnemyModel _e)
	{
		Vector3 pos = Vector3.one;

		List<CoverPointEntry> coverList = GetCoverList (team);
		CoverPointEntry coverPointEntry = coverList [coverIndex];

		//获得这个point属性的class
		if (!coverPointEntry.HasOwner (ownerId)) 
		{
			if (coverIndex < coverList.Count) 
			{
                _e.CoverindexPubg = coverIndex;

                pos = coverPointEntry.UseSubPoint (ownerId);
                coverList [coverIndex] = coverPointEntry;
			}
		}
		else
		{
			pos = coverPointEntry.GetPos(ownerId);
		}
		return pos;
	}
	//初始化该CoverIndex的SubPoint（cover的中心和左右点）
	public void ReleaseCoverSubPos(int coverIndex, EnemyModel.E_TEAM team, string ownerId)
	{
		List<CoverPointEntry> coverList = GetCoverList (team);
        // An index past the end is ignored, and only the first slot held by the owner is freed.
        if (coverIndex < coverList.Count)
        {
            CoverPointEntry coverPointEntry = coverList[coverIndex];
            coverPointEntry.ReleaseSubPoint(ownerId);
            coverList[coverIndex] = coverPointEntry;
        }
	}

	public CoverPointEntry GetCoverPointEntry(EnemyModel.E_TEAM team, string ownerID)
	{
		List<CoverPointEntry> coverList = GetCoverList (team);

        // List.Find returns null when no entry has this owner.
        var coverPointEntry = coverList.Find(delegate(CoverPointEntry x)
        {
            return x.HasOwner(ownerID);
        });


		return coverPointEntry;
	}

	/**
	 *  得到敌方列表
	 * */ 
	public List<CoverPointEntry> GetEnemyCoverList()
	{
		return _endPosList_enemy;
	}

	/**
	 * 根绝team得到对应的cover列表
	 * 
	 * */ 
	public List<CoverPointEntry> GetCoverList(EnemyModel.E_TEAM team)
	{
		// The None team, or any value not listed, yields null, so callers must pass a real team.
		List<CoverPointEntry> coverList = null;

		switch (team) 
		{
			case EnemyModel.E_TEAM.None:
				break;
			case EnemyModel.E_TEAM.Player:
				coverList = m_endPosList;
				break;
			case EnemyModel.E_TEAM.Enemy:
				coverList = _endPosList_enemy;
				break;
			case EnemyModel.E_TEAM.Box:
				coverList = m_SecondPosList;
			break;
		}

		return coverList;
	}

    /**
     * 根绝team得到对应的cover列表
     * 
     * */
    private List<SceneCover> GetSceneCoverList(EnemyModel.E_TEAM team)
    {
        List<SceneCover> coverList = null;

        switch (team)
        {
            case EnemyModel.E_TEAM.None:
                break;
            case EnemyModel.E_TEAM.Player:
                coverList = _selfBarries;
                break;
            case EnemyModel.E_TEAM.Enemy:
                coverList = _enemybarriers;
                break;
            case EnemyModel.E_TEAM.Box:
                coverList = _secondBarries;
                break;
        }

        return coverList;
    }

	/**
	 * 一定的距离内最近的障碍物
	 * */
	public List<CoverPointEntry> GetNearbyCover(Vector3 center, float dis)
	{
		List<CoverPointEntry> list = new List<CoverPointEntry> ();
		for (int i = 0; i < m_endPosList.Count; i++)
		{
			var t = m_endPosList [i].targetTransform;
			// Distance is measured to the cover's transform rather than to the target position,
			// and the boundary counts as near. An entry sitting in several lists is returned once
			// per list.
			if (Vector3.Distance (t.position, center) <= dis) 
			{
				list.Add (m_endPosList [i]);
			}
		}

		for (int i = 0; i < _endPosList_enemy.Count; i++)
		{
			var t = _endPosList_enemy [i].targetTransform;
			if (Vector3.Distance (t.position, center) <= dis) 
			{
				list.Add (_endPosList_enemy [i]);
			}
		}
		for (int i = 0; i < m_SecondPosList.Count; i++)
		{
			var t = m_SecondPosList [i].targetTransform;
			if (Vector3.Distance (t.position, center) <= dis) 
			{
				list.Add (m_SecondPosList [i]);
			}
		}
		return list;
	}

	/**
	 *  更改机器人状态为危险
	 * */
	public void WarnningRobots(Vector3 center, float radius)
	{
		List<CoverPointEntry> list = GetNearbyCover (center, radius);

		for (int i = 0; i < list.Count; i++) 
		{
			// Owner ids come only from occupied slots, so the player's own id can appear here as
			// well.
			var ownerID = list [i].GetOwners ();
			List<EnemyModel> robots = null;
			if (GlobalLevelData.Instance.IsPve () == false) 
			{
				robots = EnemyBornManager.Instance.GetModels (ownerID);
			}
			else
			{
				robots = EnemyBornManager.Instance.GetPveRobots (ownerID);
			}

			for (int j = 0; j < robots.Count; j++) 
			{
				var m = robots [j];
				// Each robot found must carry an AIWarningHandler, since its result is used
				// without a check.
				AIWarningHandler awh = m.gameObject.GetComponent<AIWarningHandler> ();
				awh.HandleCoverInDanger ();
			}
		}
	}

	public bool CheckRoad(EnemyModel.E_TEAM team, int origin, int final)
	{
		if (origin == final) 
		{
			return false;
		}

		bool flag = true;
		// Checks the entries after the lower index up to and including the higher one. Origin 1 to
		// final 4 checks 2, 3 and 4, while origin 4 to final 1 also checks 2, 3 and 4, which
		// includes the origin's own entry and skips the destination.
		int start = origin < final ? origin : final;
		int end = final <= origin ? origin : final;

		//人所在的pos可能会被判定为FALSE
		List<CoverPointEntry> coverList = GetCoverList (team);
		for (int i = start + 1; i <= end && flag != false; i++)
		{
			//进入一个表里测试是否为空,为空就返回TRUE
			flag &= coverList [i].IsEmpty ();
			if (!flag) 
			{
				return false;
			}
		}
			
		return flag;
	}

	/**
	 *  判断dir方向是否可以跳动
	 * */
	public bool IsNotFull(EnemyModel.E_TEAM team, int currentIndex, int dir)
	{
		List<CoverPointEntry> coverList = GetCoverList (team);
		// Moving off either end counts as blocked.
		int index = currentIndex + dir;
		if (index >= coverList.Count || index < 0) {
			return false;
		} 
		else if (coverList [index].IsEmpty ()) {
			return true;
		} 
		else {
			return false;
		}
	}

	/**
	 *  设置跳动的点以及设置点满
	 * */
	public void SetCoverFull(EnemyModel.E_TEAM team, int currentIndex)
	{
		switch (team) {

		case EnemyModel.E_TEAM.None:
			break;
		case EnemyModel.E_TEAM.Player:
			SetFull (m_endPosList [currentIndex]);
			break;
		case EnemyModel.E_TEAM.Enemy:
			SetFull (_endPosList_enemy [currentIndex]);
			break;
		case EnemyModel.E_TEAM.Box:
			SetFull (m_SecondPosList[currentIndex]);
			break;
		}
	}

	/**
	 * 设置点是否被占满
	 * */ 
	public void SetFull(CoverPointEntry e)
	{
        // Gives the center slot a new random id from 0 to 9 whether or not the entry changes.
        e.centerPoint.id = UnityEngine.Random.Range(0, 10);

		// Marks all four slots taken only if at least one was free; owner ids and the heal slot
		// are left untouched.
		if (e.IsEmpty()) {
			e.centerPoint.isAvailable = false;
			e.leftPoint.isAvailable = false;
			e.rightPoint.isAvailable = false;
			e.addPoint.isAvailable = false;
		}
	}

	/**
	 *  判断该点是否有空余位置
	 * */
	private bool isEmpty(CoverPointEntry e)
	{
		// Same test as CoverPointEntry.IsEmpty.
		bool flag = false;
		flag = e.centerPoint.isAvailable 
			|| e.leftPoint.isAvailable 
			|| e.rightPoint.isAvailable 
			|| e.addPoint.isAvailable;
		return flag;
	}

	public CoverPointEntry GetCoverByIndex(EnemyModel.E_TEAM team, int currentIndex)
	{
		List<CoverPointEntry> coverList = GetCoverList (team);

		// Out-of-range indices throw.
		return coverList [currentIndex];
	}


	/// <summary>
	/// One movable cover, with up to four claimable slots keyed by owner id.
	/// </summary>
	public class CoverPointEntry
	{
		/// <summary>
		/// Set from the cover's tag and used as the sort key of each list.
		/// </summary>
		public int index;
		public Vector3 targetPosition;
		public Transform targetTransform;
		public bool ShouldStop;

		/**
		 *  item下的子点
		 * */
		public CoverSubPoint leftPoint;
		public CoverSubPoint centerPoint;
		public CoverSubPoint rightPoint;
		public CoverSubPoint addPoint;
		/// <summary>
		/// The heal slot takes no part in claiming, releasing, ownership or fullness checks in this
		/// class.
		/// </summary>
		public CoverSubPoint healPoint;

		public Vector3 UseSubPoint(string ownerID)
		{
			// If every slot is taken, the center position is returned without recording the owner,
			// and a message is logged.
			Vector3 pos = centerPoint.pos;

			if (HasOwner (ownerID)) 
			{
				return GetPos (ownerID);
			} 

			if (centerPoint.isAvailable) 
			{
				pos = centerPoint.pos;
				centerPoint.isAvailable = false;
				centerPoint.ownerId = ownerID;
			}
			else if (leftPoint.isAvailable) 
			{
				pos = leftPoint.pos;
				leftPoint.isAvailable = false;
				leftPoint.ownerId = ownerID;
			} 
			else if (rightPoint.isAvailable)
			{
				pos = rightPoint.pos;
				rightPoint.isAvailable = false;
				rightPoint.ownerId = ownerID;
			}
			else if(addPoint.isAvailable)
			{
				pos = addPoint.pos;
				addPoint.isAvailable = false;
				addPoint.ownerId = ownerID;
			}
			else
			{
				Debug.Log ("Not has available pos for cover " + index + ",ownerID:" + ownerID);
			}

			return pos;
		}

		public void ReleaseSubPoint(string ownerID)
		{
			// Frees only the first slot this owner holds, checked in center, left, right, add
			// order.
			if (centerPoint.ownerId == ownerID) 
			{
				centerPoint.isAvailable = true;
				centerPoint.ownerId = string.Empty;
			}
			else if (leftPoint.ownerId == ownerID) 
			{
				leftPoint.isAvailable = true;
				leftPoint.ownerId = string.Empty;
			}
			else if (rightPoint.ownerId == ownerID) 
			{
				rightPoint.isAvailable = true;
				rightPoint.ownerId = string.Empty;
			}
			else if (addPoint.ownerId == ownerID) 
			{
				addPoint.isAvailable = true;
				addPoint.ownerId = string.Empty;
			}
		}

		public void ReleaseCoverSub()
		{
			// Frees all four slots whoever holds them.
			this.centerPoint.isAvailable = true;
			this.centerPoint.ownerId = string.Empty;
			this.leftPoint.isAvailable = true;
			this.leftPoint.ownerId = string.Empty;
			this.rightPoint.isAvailable = true;
			this.rightPoint.ownerId = string.Empty;
			this.addPoint.isAvailable = true;
			this.addPoint.ownerId = string.Empty;
		}

		public Vector3 GetPos(string ownerID)
		{
			// An owner holding no slot gets Vector3.zero along with an error log.
			Vector3 pos = Vector3.zero;
			if (centerPoint.ownerId == ownerID) 
			{
				pos = centerPoint.pos;
			}
			else if (leftPoint.ownerId == ownerID) 
			{
				pos = leftPoint.pos;
			}
			else if (rightPoint.ownerId == ownerID) 
			{
				pos = rightPoint.pos;
			}
			else if (addPoint.ownerId == ownerID) 
			{
				pos = addPoint.pos;
			}
			else
			{
				pos = Vector3.zero;
				Debug.LogError ("Cover " + index + " not has owner " + ownerID);
			}
			return pos;
		}

		/// <summary>
		/// 判断是否为空
		/// </summary>
		/// <returns><c>true</c> if this instance is empty; otherwise, <c>false</c>.</returns>
		public bool IsEmpty()
		{
			bool flag = false;
			// True when at least one of the four slots is still available, so the entry has room
			// left.
			flag = centerPoint.isAvailable 
				|| leftPoint.isAvailable 
					|| rightPoint.isAvailable
					|| addPoint.isAvailable;
			return flag;
		}

		/// <summary>
		/// 判断ownerID是否对应一个特定的coversubpoint
		/// </summary>
		/// <returns><c>true</c> if this instance has owner the specified ownerID; otherwise, <c>false</c>.</returns>
		/// <param name="ownerID">The owner ID.</param>
		public bool HasOwner(string ownerID)
		{
			// A null or empty id never matches, so the blank owner ids of freed slots are never
			// reported as owned.
			if (string.IsNullOrEmpty (ownerID)) 
			{
				return false;
			}

			if (centerPoint.ownerId == ownerID) 
			{
				return true;
			}
			else if (leftPoint.ownerId == ownerID) 
			{
				return true;
			}
			else if (rightPoint.ownerId == ownerID) 
			{
				return true;
			}
			else if (addPoint.ownerId == ownerID)
			{
				return true;
			}

			return false;
		}

		public List<string> GetOwners()
		{
			List<string> owners = new List<string> ();
			// Lists the owner id of each taken slot in center, left, right, add order.
			if (!centerPoint.isAvailable) 
			{
				owners.Add (centerPoint.ownerId);
			}
			if (!leftPoint.isAvailable) 
			{
				owners.Add (leftPoint.ownerId);
			}
			if (!rightPoint.isAvailable) 
			{
				owners.Add (rightPoint.ownerId);
			}
			if (!addPoint.isAvailable)
			{
				owners.Add (addPoint.ownerId);
			}
			return owners;
		}
	}
}
