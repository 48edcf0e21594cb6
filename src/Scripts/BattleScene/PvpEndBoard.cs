/*
 * Shows the PVP win or lose banner. Two seconds later it hides itself and builds the pvp_victoryUi
 * panel under the scene's result canvas, passing on the same outcome and reason code.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvpEndBoard : MonoBehaviour
{
    private GameObject m_success;
    private GameObject m_fail;

    private void Awake()
    {
        m_success = transform.Find("Success").gameObject;
        m_fail = transform.Find("Fail").gameObject;
    }

    public void Init(bool _isVictory, int _why)
    {
        // Awake is called again so the child references exist even when Init runs before the
        // object has been activated.
        Awake();
        m_success.SetActive(_isVictory);
        m_fail.SetActive(!_isVictory);
        TimerUtil.In(2.0f, delegate
        {
            this.gameObject.SetActive(false);
            Transform bg2 = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess");
            RectTransform _resultSuccess_Ui = BattleUIManager.Instance.InitUI(bg2, "PVP/pvp_victoryUi");
            _resultSuccess_Ui.gameObject.name = "pvp_victoryUi";
            _resultSuccess_Ui.GetComponent<pvp_victory>().Init(_isVictory, _why);
        });
    }
}
