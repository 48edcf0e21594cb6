/*
 * Empty MonoBehaviour: its constructor, Start and Update have no body.
 */
using UnityEngine;

public class ACRobotJudgeCanMove : MonoBehaviour
{
	public ACRobotJudgeCanMove() : base()
	{
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
}
