/*
 * Caches the EnemyModel at Start, but only on Enemy or Partner layer objects. HandleCoverInDanger
 * then waits a random delay between the model's gap_lowerlimit and gap_upperlimit AI values before
 * setting the behavior tree's m_aiState to 2.
 */
using System;
using UnityEngine;

public class AIWarningHandler : MonoBehaviour
{
    EnemyModel _model;

    public AIWarningHandler()
        : base()
    {
    }

    void Start()
    {
        if (this.gameObject.layer == Layers.Enemy || this.gameObject.layer == Layers.Partner)
        {
            _model = GetComponent<EnemyModel>();
        }
    }

    public void HandleCoverInDanger()
    {
        if (_model != null)
        {
            float upper = _model.GetAiFloatValue("gap_upperlimit");
            float lower = _model.GetAiFloatValue("gap_lowerlimit");
            float delay = UnityEngine.Random.Range(lower, upper);
            TimerUtil.In(delay, () =>
            {
                // Checked again because the model may be destroyed during the delay.
                if (_model != null)
                {
                    _model.BehaviorTree.SetVariableValue("m_aiState", 2);
                }
            });
        }
        else
        {
            // Objects on other layers never cache a model, so they always end here.
            Debug.LogWarning("AI Warning Handler not has enemy model");
        }
    }

}
