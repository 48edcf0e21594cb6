/*
 * Plays the UI_button sound effect through AudioMusicManager whenever AudioPlay is called.
 */
using UnityEngine;

public class AudioPlayEffect : MonoBehaviour {

    void Start () {
	}

    public void AudioPlay()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }
}
