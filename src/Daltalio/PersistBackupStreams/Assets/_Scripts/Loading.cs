/*
 * Runs the general loading screen. On start it frees unused assets, shows a background and a tip,
 * then runs a coroutine that prepares data for the next scene before switching to it. Level scenes
 * swap the preloaded enemy set, while the first load of a session reads config tables and preloads
 * effects, one step per frame. The scene then loads asynchronously with activation held back.
 * SetTimeAndWords is polled every frame and rotates tips at most every 2.5 seconds, using the
 * shared time field and the m_first counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class Loading : MonoBehaviour {

	private float time;
	private Text m_Tips;
	private int nowFram;
	private AsyncOperation async;
	private AudioSource m_Audio;
	private Text _tips;
	private int m_first;

	private bool m_isFocus;

	// Use this for initialization
	void Start () {
		// m_Tips and _tips are found from the same path, so both name one Text.
		m_Tips = transform.Find ("Panel/TextTip").GetComponent<Text>();
		PauseGameManager.Instance ().ResumeGame ();
		time = 0;

		// Unloading and collecting here releases the previous scene's assets before the next
		// scene's data is loaded.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		_tips = transform.Find("Panel/TextTip").GetComponent<Text>();

		// m_first indexes the sequential tips. On the title scene the first entry tip is shown at
		// once.
		m_first = 0;
		if (GlobalLevelData.Instance.m_curScene == "TitleScene")
		{
			SetEnterWords(m_first);
		}

		GetComponent<LoadingImage>().updateBg(GlobalData.LoadingImageId);
		SdkManager.GetInstance().openGameLoading();
		StartCoroutine (StartLoading ());
	}

	void OnDestroy(){
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	private IEnumerator StartLoading(){

		bool showProgress = false;
        if (GlobalLevelData.Instance.m_nextScene.IndexOf("PlayScene_") >= 0)
        {
			SdkManager.GetInstance().sdkData();
			vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterLevel", "" + GlobalLevelData.Instance.levelNum);
			GuideStateManager.Instance().LevelStartClearState();
			GuideSystem.Instance().ClearLevelData();
            int idx = GlobalLevelData.Instance.GetLoadIdx();
            // Enemy resources stay loaded between levels. They are removed only when the new level
            // needs a different set, and the new index is recorded for the next comparison.
            if (idx != ResoucesLoading.Instance.PreLoadIdx)
            {
                ResoucesLoading.Instance.RemoveEnemy(ResoucesLoading.Instance.PreLoadIdx);
            }
			ResoucesLoading.Instance.PreLoadIdx = idx;
            ResoucesLoading.Instance.LoadEnemy(idx);

			showProgress = true;
			
			SetTimeAndWords(showProgress);
			// Polls each frame until ResoucesLoading reports Loaded as 1, rotating tips meanwhile.
			while (ResoucesLoading.Instance.Loaded != 1)
			{
				time = SetTimeAndWords(showProgress);
				yield return new WaitForEndOfFrame();
			}

		}
		else
		{
			if (GlobalData.m_firtloading)
			{
				showProgress = true;
				yield return StartCoroutine(LoadCsv1());
				yield return StartCoroutine(LoadCsv2());
				yield return StartCoroutine(LoadPre());
				SetTimeAndWords (showProgress);
			}
			else
			{
				SetTimeAndWords(showProgress);
			}

		}

		// With activation off, Unity holds progress at 0.9 until activation is allowed, so this
		// loop waits for that point rather than for isDone.
		async = Application.LoadLevelAsync (GlobalLevelData.Instance.m_nextScene);
		async.allowSceneActivation = false;
		while (!async.isDone && async.progress < 0.9f) {
			time = SetTimeAndWords (showProgress);
			yield return new WaitForEndOfFrame ();
		}

		// Adds frame time from 0.9 up to 0.99. At 60 fps that is about 0.09 s, or five to six
		// frames, before the scene activates.
		float progress = 0.9f;
		while (!async.isDone && progress < 0.99f) {
			progress += Time.deltaTime;
			time = SetTimeAndWords (showProgress);
			yield return new WaitForEndOfFrame ();
		}

        // Clearing the flag makes later loads skip the table and effect branch.
        GlobalData.m_firtloading = false;
		async.allowSceneActivation = true;
		yield return async;
	}

    private IEnumerator LoadPre()
    {
        ResoucesLoading.Instance.LoadPre();
        // Waits until every effect counted by ResoucesLoading has loaded, then one frame more.
        while (ResoucesLoading.Instance.LoadedEffect != ResoucesLoading.Instance.EffectCount)
        {
            SetTimeAndWords(true);
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
    }

	private IEnumerator LoadCsv1()
	{
		string[] csv1 = new string[] {
				    		"tips",
							"initial_info",
							"tips_first",
							"item_shop",
                            "cost",
                            "items",
							"level",
							"level_all",
							"endless_level",
							"endless_level_all",
							"level_module"
				    		};
		int i = 0;

		// Loads one table per frame and refreshes the tip first, so the screen keeps drawing while
		// tables load.
		while (i < csv1.Length)
		{
			SetTimeAndWords(true);

			ConfigManager.GetCsvData(csv1[i]);
			yield return new WaitForEndOfFrame();
			i++;
		}
	}


	private IEnumerator LoadCsv2()
	{
		string[] csv1 = new string[] {
							"drop",
							"enemy",
							"enemyAI",
							"wpn_up",
							"wpnConfig",
							"equip_up",
							"guide",
							"reward",
							"cost",
							"PREFEB_ENEMY1_CONFIG",
							"PREFEB_ENEMY2_CONFIG",
							"StateTranslate"
							};
		int i = 0;



		while (i < csv1.Length)
		{
			SetTimeAndWords(true);

			ConfigManager.GetCsvData(csv1[i]);
			yield return new WaitForEndOfFrame();
			i++;
		}
	}


	private float SetTimeAndWords (bool showProgress) {
		// time is 0 only before the first tip, so the first call always sets one. After that, a
		// tip changes only once 2.5 s have passed.
		if ((time == 0 || Time.time - time > 2.5f))
		{
			if (showProgress)
			{
				// With progress shown, the first load walks entry tips in order. PUBG picks a
				// random tip from 1 to 9, since the int upper bound is exclusive. Other modes walk
				// the first-play tips in order.
				if (GlobalData.m_firtloading)
				{
					SetEnterWords(m_first);
					m_first ++;
				}
				else if(GlobalLevelData.Instance.IsPUBG())
				{
					string fileName = "tips_chiji";
					int num = UnityEngine.Random.Range(1, 10);
					m_Tips.text = tips_pvp.Instance().@get(num, fileName);
				}
				else
				{
					SetFirstWords(m_first);
					m_first++;
				}
			}
			else
			{
				// Without progress, PUBG always shows tip 1 and other modes show a random general
				// tip.
				if (GlobalLevelData.Instance.IsPUBG())
				{
					string fileName = "tips_chiji";
					m_Tips.text = tips_pvp.Instance().@get(1, fileName);
				}
				else{
					SetOtherWords(m_first);
					m_first++;
				}
			}

			time = Time.time;
		}

		return time;
	}


	private void SetOtherWords(int i)
	{
		int r = Random.Range(0,tips.Instance().num());
		_tips.text = tips.Instance().get(r, "tips_word");
	}

	private void SetFirstWords (int i)
	{ 
		// Clamps to the last tip, so the final one repeats: with 5 tips, i = 7 becomes 4. A count
		// of 0 gives -1, which the Max raises to 0.
		i = Mathf.Min(tips_first.Instance().num() - 1, i);
		i = Mathf.Max(i, 0);
		_tips.text = tips_first.Instance().get(i, "tips_word");
	}


	private void SetEnterWords(int i)
	{
		i = Mathf.Min(tips_enter.Instance().num() - 1, i);
		i = Mathf.Max(i, 0);
		_tips.text = tips_enter.Instance().get(i, "tips_word");
	}


	void OnApplicationFocus(bool isFocus) {
		// Regaining focus reopens the SDK loading view that OnApplicationPause closes.
		if (isFocus && !m_isFocus)
		{
			m_isFocus = isFocus;
			SdkManager.GetInstance().openGameLoading();
		}
		m_isFocus = false;
	}

	void OnApplicationPause() {
		m_isFocus = false;
		SdkManager.GetInstance().closeGameLoading();
	}
}
