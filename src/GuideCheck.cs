/*
 * Blocks tutorial taps for half a second after each GuideCheck event. setCheck clears the shared
 * m_isTouch flag and records the time, and Update sets the flag back once more than 0.5 s has
 * passed.
 */
using UnityEngine;

public class GuideCheck : MonoBehaviour
{
    public static bool m_isTouch = true;

    private void Awake()
    {
        vp_GlobalEvent.Register("GuideCheck", setCheck);
    }

    private void OnDestroy()
    {
        vp_GlobalEvent.Unregister("GuideCheck", setCheck);
    }
    // Use this for initialization
    void Start ()
    {
	    
	}
	
    private float timeOld;
    private float timeValue = 0.5f;
	// Update is called once per frame
	void Update ()
    {
        // A timeOld of 0 means no block is pending.
        if ((timeOld > 0) && ((Time.time - timeOld) > timeValue))
        {
            timeOld = 0;
            m_isTouch = true;
        }
    }

    public void setCheck()
    {
        timeOld = Time.time;
        m_isTouch = false;
    }
}
