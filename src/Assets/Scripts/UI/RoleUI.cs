/*
 * While enabled, listens for MAINMENUBACK aimed at this object, then sends EXITEQUIPMODEL before
 * going back through MainFunc.
 */
using UnityEngine;

public class RoleUI : MonoBehaviour
{
    void OnEnable()
    {
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
    }
    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
    }
    void OnBackMain()
    {
        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
        MainFunc.back();
    }
} // ----------- class end -----------
