/*
 * Component with an empty constructor and no behavior of its own.
 */
using UnityEngine;

public class FootPoint : MonoBehaviour
{
    public FootPoint()
    {

    }
}
