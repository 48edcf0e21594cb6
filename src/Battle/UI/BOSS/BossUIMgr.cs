/*
 * Gives access to the boss health bar under "BossBlood", adding the component there if it is
 * missing, shows the "Axe" effect for two seconds through TimerUtil, and toggles the boss UI's
 * visibility.
 */
using UnityEngine;

public class BossUIMgr : MonoBehaviour {
    
    Transform m_tranAxe;
    BossKingBlood m_kingBlood;

    public BossKingBlood KingBlood
    {
        get 
        {
            // Looked up on first access and cached after that.
            if (m_kingBlood == null)
			{
				Transform kingBlood = transform.Find("BossBlood");
                 m_kingBlood = kingBlood.GetComponent<BossKingBlood>();
                 if (m_kingBlood == null)
                 {
                     m_kingBlood = kingBlood.gameObject.AddComponent<BossKingBlood>();
                 }
                 
            }

            return m_kingBlood; 
        }
    }

    void Awake()
    {
        m_tranAxe = transform.Find("Axe");
    }

   public void SetAxeEff()
   {
       bool axeAart = m_tranAxe.gameObject.activeSelf;
        // The timer starts only when the axe is hidden, so calls made while it is showing add no
        // extra hide callbacks.
        if (!axeAart)
        {
            m_tranAxe.gameObject.SetActive(true);
            TimerUtil.In(2.0f, new TimerUtil.Callback(DestroyAxe));
        }
   }

   void DestroyAxe()
   {
       bool axeAart = m_tranAxe.gameObject.activeSelf;
       if (axeAart)
       {
           m_tranAxe.gameObject.SetActive(false);
       }
   }

   public void SetVisible(bool visual)
   {
       gameObject.SetActive(visual);
   }
}
