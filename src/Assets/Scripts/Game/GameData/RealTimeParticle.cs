/*
 * Keeps the attached particle system animating while game time is paused by advancing it each
 * frame with unscaled real time.
 */
using UnityEngine;

public class RealTimeParticle : MonoBehaviour
{
    private ParticleSystem _particle;
    private float _deltaTime, _timeAtLastFrame;

    private void Awake()
    {
        _particle = GetComponent<ParticleSystem>();
        _timeAtLastFrame = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        if (_particle == null)
        {
            return;
        }

        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
        _timeAtLastFrame = Time.realtimeSinceStartup;

        // The delta is measured every frame, so resuming a pause never produces one large step.
        if (Mathf.Abs(Time.timeScale) < 1e-06f)
        {
            // Passing false for restart adds this delta to the existing simulation; false for
            // children leaves child systems unstepped.
            _particle.Simulate(_deltaTime, false, false);
            _particle.Play();
        }
    }
}
