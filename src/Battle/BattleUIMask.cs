/*
 * Fades a full-screen mask in or out when global show or hide messages arrive, and once a fade-in
 * is complete it asks for a scene change to the level's player point. Awake caches the Image and
 * CanvasGroup on the child "MaskPanel" and registers the message handler, and OnDestroy
 * unregisters it. The handler sets the game state and input blocking, then restarts the ChangeMask
 * coroutine. The handler and the coroutine share m_ChangeMask and m_color.
 */
using UnityEngine;
using System.Collections;

public class BattleUIMask : MonoBehaviour {
	private UnityEngine.UI.Image m_maskImage;
	private CanvasGroup m_canvasgroup;
	private bool m_ChangeMask;
	private float m_alpha;
	
	private int m_Dir = 1;
	private Color m_color = Color.black;

	void Awake(){
		Transform maskTransform	= transform.Find("MaskPanel");
		m_maskImage = maskTransform.GetComponent<UnityEngine.UI.Image>();
		if(m_maskImage == null)
		{
			LogSystem.Logger.LogError("get m_maskImage failed !");
		}

		// Starts from the image's own colour, so fades only change its alpha.
		m_color = m_maskImage.color;

		m_canvasgroup = maskTransform.GetComponent<CanvasGroup>();

		RegisterAllMessage();
	}

	void RegisterAllMessage()
	{
		vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType",EventMessageHandle);
	}

	void OnDestroy()
	{
		UnRegisterAllMessage();
	}

	void UnRegisterAllMessage()
	{
		vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{
		// Disabling leaves the mask fully transparent and ends any fade that is running.
		m_color.a = 0;
		m_maskImage.color = m_color;
		StopAllCoroutines();
	}

	// Use this for initialization
	void Start () {
		if (!Init())
		{
			LogSystem.Logger.LogError("Init failed !");
		}
	}

	private bool Init()
	{
		return true;
	}

	void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
	{
		switch (_msgType)
		{ 
		//Show mask
		case GameDefine.MessageType.MSG_SHOWUIMASK:
			PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_God;//Set god mode
			m_ChangeMask = true;
			m_canvasgroup.blocksRaycasts = true;
			m_canvasgroup.interactable = true;
			// Stopping first keeps a single fade coroutine writing m_color.a, so a show and a hide
			// never pull against each other.
			StopAllCoroutines();
			StartCoroutine(ChangeMask(1, 1));
			break;

		//Hide mask
		case GameDefine.MessageType.MSG_HIDEMASK:
			// Outside PVE the state goes back to E_GamePlay; in PVE it is left as it is here.
			if(!GlobalLevelData.Instance.IsPve())
			{
				PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_GamePlay;
			}
			m_ChangeMask = true;
			m_canvasgroup.blocksRaycasts = false;
			m_canvasgroup.interactable = false;

			StopAllCoroutines();
			StartCoroutine(ChangeMask(-1, 1));
			break;
		
		default:
			break;
			
		}
	}

	IEnumerator ChangeMask(int _dir, float _speed)
	{
		while (m_ChangeMask)
		{
			// At speed 1 a full fade takes about one second; at 60 fps each frame changes alpha by
			// about 0.0167.
			m_color.a += _speed * Time.deltaTime * _dir;
			if (m_color.a >= 1)
			{
				m_color.a = 1;
				// Clamping and clearing the flag ends the loop once alpha hits a bound.
				m_ChangeMask = false;
			}
			else if (m_color.a <= 0)
			{
				m_color.a = 0;
				m_ChangeMask = false;
			}

			m_maskImage.color = m_color;
			yield return null;
		}

		// Only a finished fade-in sends messages; a fade-out that reaches 0 simply ends.
		if (m_color.a >= 1)
		{
			vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_MASKSHOWDONE, "SHOW MASK DONE");
			CSVReader levelConfigData = GlobalLevelData.Instance.GetLevelConfigData();
			string levelConfigID = EnemyBornManager.Instance.GetLevelConfigId();
			if (levelConfigData == null || levelConfigID == null)
			{
				LogSystem.Logger.LogError("Data is null !");
			}
			// Reads the "player_pt" column of the current level's config row and sends it with the
			// scene-change message.
			int playerId = levelConfigData.getIntById(levelConfigID, "player_pt");
			vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SCENECHANGE, playerId);

		}
	}
}
