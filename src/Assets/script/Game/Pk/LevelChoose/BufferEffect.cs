/*
 * Plays a timed effect chain: a burst, a trail 0.17 s later, and a second burst 0.5 s after that.
 * About 1.5 s later all three are hidden.
 */
using UnityEngine;

public class BufferEffect : MonoBehaviour {

	void Start () 
    {
	
	}
    public void PlayBuffEffect()
    {
        transform.Find("uief_baodian_02_01").gameObject.SetActive(true);
        Invoke("showTuoWeiEffect", 0.17f);
    }

    void showTuoWeiEffect()
    {
        transform.Find("uief_shexian_tuowei01").gameObject.SetActive(true);
        Invoke("showBoomEffect", 0.5f);
    }

    void showBoomEffect()
    { 
        transform.Find("uief_baodian_02").gameObject.SetActive(true);
        // This needs an ItemChooseManager on the grandparent transform; the buff interface opens
        // together with the final burst.
        transform.parent.parent.GetComponent<ItemChooseManager>().showBuffInterface();
        Invoke("resetEffect", 1.5f);
    }

    void resetEffect()
    {
        transform.Find("uief_baodian_02_01").gameObject.SetActive(false);
        transform.Find("uief_shexian_tuowei01").gameObject.SetActive(false);
        transform.Find("uief_baodian_02").gameObject.SetActive(false);
    }
}
