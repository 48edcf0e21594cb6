/*
 * Shows a hit marker by making this object's Image opaque, then hides it two seconds after the
 * latest call; each new call restarts those two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHitEffect : MonoBehaviour {
	private float timeCount;
	private bool isCDTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isCDTime){
			timeCount += Time.deltaTime;
			if(timeCount > 2){
				hideEffect();
			}
		}
	}

	public void showHitEffect(){
		gameObject.GetComponent<Image>().color = new Color(1,1,1,1);
		isCDTime = true;
		timeCount = 0;
	}

	private void hideEffect(){
		isCDTime = false;
		gameObject.GetComponent<Image>().color = new Color(1,1,1,0);
	}
}
