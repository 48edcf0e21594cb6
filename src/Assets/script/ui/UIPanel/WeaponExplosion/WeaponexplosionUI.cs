/*
 * Drives a small choice panel with a gun button, a drone button and a mask. Each choice hides this
 * object; the gun and drone buttons first navigate to their screen. The hint under the gun button
 * follows a saved flag that is re-read each time the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponexplosionUI : MonoBehaviour
{

    private Transform _transform;

    private Button m_gunButtonB;
    private Button m_droneButtonB;
    private Button m_maskButton;
	private Transform m_hint;

    void Awake()
    {
        init();
        RegisterAllMessages();
        executeInit();
    }

    void OnEnable()
    {
        mReset();
    }

    void OnDisable()
    {
		
    }
    void OnDestroy()
    {
        UnregisterAllMessages();
    }

    private void init()
    {
        _transform = transform;
        m_gunButtonB = _transform.Find("GunButton").GetComponent(typeof(Button)) as Button;
        m_droneButtonB = _transform.Find("DroneButton").GetComponent(typeof(Button)) as Button;
        m_maskButton = _transform.Find("mask").GetComponent(typeof(Button)) as Button;
		m_hint = _transform.Find ("GunButton/hint");
    }

    private void RegisterAllMessages()
    {
        m_gunButtonB.onClick.AddListener(ResponseGunButton);
        m_droneButtonB.onClick.AddListener(ResponseDroneButton);
        m_maskButton.onClick.AddListener(ResonseMaskButton);
    }

    private void UnregisterAllMessages()
    {
        m_gunButtonB.onClick.RemoveAllListeners();
        m_droneButtonB.onClick.RemoveAllListeners();
    }

    private void executeInit()
    {
        
    }

    private void mReset()
    {
		// Re-read on every enable, so a change to the saved flag shows up the next time the panel
		// opens.
		bool ifHintWeaponExplosion = SaveManager.Instance.loadWeaponExplosionHint ();

		m_hint.gameObject.SetActive (ifHintWeaponExplosion);
	}


    private void ResponseGunButton()
    {
		MainFunc.gotoWeapon(0,0);
        gameObject.SetActive(false);
    }

    private void ResponseDroneButton()
    {
        // Sends the settings-panel event with 0 and switches to the drone screen. It then tells
        // the guide system that "DroneButton" was clicked before hiding the panel.
        vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 0);
        MainFunc.GotoDrone();
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "DroneButton");
        gameObject.SetActive(false);
    }

    private void ResonseMaskButton()
    {
        gameObject.SetActive(false);
    }
}
