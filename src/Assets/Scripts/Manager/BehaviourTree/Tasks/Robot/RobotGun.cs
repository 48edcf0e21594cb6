/*
 * Attaches no behaviour, since its Start and Update are empty.
 */
using UnityEngine;

public class RobotGun : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
