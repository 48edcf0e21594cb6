/*
 * Shows one leaderboard entry in a UI row: Awake caches the child widgets and the sprites for
 * ranks 1 to 3, then RefreshData fills in name, score and rank and highlights the row matching the
 * player's rank.
 */
using UnityEngine;
using UnityEngine.UI;

//排行单个格子的数据,用于新的UI

public class PVP_RankData{
	public string m_name;
	public int m_score;
	public int m_rank;
}

//排行单个格子的框架,用于新的UI

public class PVP_RankItem : MonoBehaviour
{
	private Text m_name;
	private Text m_score;
	private Text m_rank;
	private Image m_rankIcon;

	private GameObject m_playerBG;

	/// <summary>
	/// Slot i holds the icon for rank i + 1.
	/// </summary>
	private Sprite[] m_rankIcons = new Sprite[3];
	
	void Awake ()
	{
		m_name = transform.Find ("nameText").GetComponent<Text> ();
		m_score = transform.Find ("scoreText").GetComponent<Text> ();
		m_rank = transform.Find ("rankText").GetComponent<Text> ();
		m_rankIcon = transform.Find ("rankIcon").GetComponent<Image> ();
		m_playerBG = transform.Find ("PlayerBg").gameObject;
		
		for( int i = 0; i < m_rankIcons.Length; i ++)
		{
			m_rankIcons[i] = IconManager.Instance.GetSpriteByImgName("rank_NO" + (i + 1));
		}
		
		m_playerBG.SetActive (false);
	}

	public void RefreshData(PVP_RankData data)
	{
		m_name.text = data.m_name;
		m_score.text = data.m_score.ToString();
		m_rank.text = data.m_rank.ToString ();
		
		m_rankIcon.gameObject.SetActive (data.m_rank >= 1 && data.m_rank <= 3);
		// Ranks 1 to 3 show an icon instead of the number, while rank 4, for example, shows the
		// text "4".
		m_rank.gameObject.SetActive (!m_rankIcon.gameObject.activeSelf);
		m_playerBG.SetActive(data.m_rank == ((int)BaseData.Instance.PlayerRank));
		if( data.m_rank >= 1 && data.m_rank <= 3)
		{
			m_rankIcon.sprite = m_rankIcons[data.m_rank - 1 ];
		}
	}
}
