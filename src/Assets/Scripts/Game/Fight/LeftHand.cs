/*
 * Empty component with no fields or methods of its own.
 */
using UnityEngine;
public class LeftHand : MonoBehaviour
{
    #region Attributes
    #endregion


    #region Methods
    #endregion
}
