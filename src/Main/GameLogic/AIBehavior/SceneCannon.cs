/*
 * Attaches a public, Inspector-editable integer to its GameObject.
 */
using UnityEngine;

public class SceneCannon : MonoBehaviour
{
	public int m_tag;
}
