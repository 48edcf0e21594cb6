/*
 * Declares an empty MonoBehaviour, so attaching it to a GameObject adds no behaviour.
 */
using UnityEngine;

public class InviccibleEffect : MonoBehaviour
{
}
