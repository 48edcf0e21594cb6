/*
 * Keeps one shared pause counter so pause requests stack: each PauseGame stops sound effects and
 * freezes Unity time, and time restarts only once every pause has a matching ResumeGame.
 */
using UnityEngine;

public class PauseGameManager 
{

    protected static PauseGameManager m_Instance = null;

    private int m_PauseCount = 0;

    static PauseGameManager() {
	}
    public static PauseGameManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new PauseGameManager();
        }
        return m_Instance;
    }

    public void PauseGame()
    {
        m_PauseCount++;

        if (m_PauseCount > 0)
        {
            AudioMusicManager.PauseAllEffect();
            Time.timeScale = 0;
        }
    }

    public void ResumeGame()
    {
        if (m_PauseCount > 0)
        {
            m_PauseCount--;
        }
        // For example, after two PauseGame calls, the first ResumeGame leaves the count at 1, and
        // only the second sets timeScale back to 1.
        if (m_PauseCount <= 0)
        {
            Time.timeScale = 1;
            if (m_PauseCount < 0)
            {
                m_PauseCount = 0;
            }
        }
    }
}
