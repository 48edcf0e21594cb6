/*
 * MonoBehaviour whose Start and Update bodies are empty, so attaching it changes nothing.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class ACSpinyAttack : MonoBehaviour {
    void Start () {
    }
	
	void Update () {
	
	}
}
