using UnityEngine;

public class HelicopterPropeller : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(Vector3.right * Time.deltaTime * 1000.0f);
	}
}
