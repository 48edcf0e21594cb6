/*
 * Handles a press on the back control by sending a back event to whichever menu MainFunc marks as
 * currently open. OnPointerDown compares MainFunc.m_currentMenu with each known menu reference in
 * turn. The matching menu gets MAINMENUBACK, except the main menu, which gets
 * MAINMENUBACKFROMMAIN. Nothing happens, not even the click sound, while GuideManager.is_pb is
 * true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The press arrives through IPointerDownHandler, so this must sit on a UI object that the
/// EventSystem can hit.
/// </summary>
public class MenuBack : MonoBehaviour, IPointerDownHandler
{
    private void Start()
    {

    }

    /// <summary>
    /// Each menu check is a separate if, not an else-if, so if two MainFunc fields pointed at the
    /// same object, each of them would send its event.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Returning before the sound means a press in this guide state gives neither audio nor
        // navigation.
        if (GuideManager.is_pb)
            return;
        // The sound plays before any menu is matched, so it is heard even when no listed menu is
        // current.
        AudioMusicManager.PlayEffectByID("UI_button");
        // The main menu gets its own event name, MAINMENUBACKFROMMAIN, instead of the MAINMENUBACK
        // used for every other menu.
        if (MainFunc.m_currentMenu == MainFunc.m_mainMenu)
            vp_TargetEvent.Send(MainFunc.m_mainMenu.transform, EventName.MAINMENUBACKFROMMAIN, vp_TargetEventOptions.DontRequireReceiver);
        // The null test before each comparison matters: if m_currentMenu and this field were both
        // null they would compare equal, and reading .transform would then throw.
        if (MainFunc.m_shopMenu != null && MainFunc.m_currentMenu == MainFunc.m_shopMenu)
        {
            // Shop, like equip below, first broadcasts UPDATE_BACK_HAND with false to all
            // listeners and only then sends its own back event.
            vp_GlobalEvent<bool>.Send(EventName.UPDATE_BACK_HAND, false);
            vp_TargetEvent.Send(MainFunc.m_shopMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        }
        if (MainFunc.m_missionMenu != null && MainFunc.m_currentMenu == MainFunc.m_missionMenu)
            vp_TargetEvent.Send(MainFunc.m_missionMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_rankCanvas != null && MainFunc.m_currentMenu == MainFunc.m_rankCanvas)
            vp_TargetEvent.Send(MainFunc.m_rankCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_roleCanvas != null && MainFunc.m_currentMenu == MainFunc.m_roleCanvas)
            vp_TargetEvent.Send(MainFunc.m_roleCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_levelMenu != null && MainFunc.m_currentMenu == MainFunc.m_levelMenu)
            vp_TargetEvent.Send(MainFunc.m_levelMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_adventureMenu != null && MainFunc.m_currentMenu == MainFunc.m_adventureMenu)
            vp_TargetEvent.Send(MainFunc.m_adventureMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_equipMenu != null && MainFunc.m_currentMenu == MainFunc.m_equipMenu)
        {
            vp_GlobalEvent<bool>.Send(EventName.UPDATE_BACK_HAND, false);
            // The equip menu's event targets its child transform named Panel rather than the
            // menu's own transform, so a receiver on the menu root would not get it.
            vp_TargetEvent.Send(MainFunc.m_equipMenu.transform.Find("Panel"), EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        }
        if (MainFunc.m_weponMenu != null && MainFunc.m_currentMenu == MainFunc.m_weponMenu)
            vp_TargetEvent.Send(MainFunc.m_weponMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);

        if (MainFunc.m_itemMenu != null && MainFunc.m_currentMenu == MainFunc.m_itemMenu)
            vp_TargetEvent.Send(MainFunc.m_itemMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.GoldenCanvas != null && MainFunc.m_currentMenu == MainFunc.GoldenCanvas)
            vp_TargetEvent.Send(MainFunc.GoldenCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_PVPCanvas != null && MainFunc.m_currentMenu == MainFunc.m_PVPCanvas)
            vp_TargetEvent.Send(MainFunc.m_PVPCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_baseMenu != null && MainFunc.m_currentMenu == MainFunc.m_baseMenu)
            vp_TargetEvent.Send(MainFunc.m_baseMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_PveAllCanvas != null && MainFunc.m_currentMenu == MainFunc.m_PveAllCanvas)
            vp_TargetEvent.Send(MainFunc.m_PveAllCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.TurnCanvas != null && MainFunc.m_currentMenu == MainFunc.TurnCanvas)
            vp_TargetEvent.Send(MainFunc.TurnCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_droneCanvas != null && MainFunc.m_currentMenu == MainFunc.m_droneCanvas)
            vp_TargetEvent.Send(MainFunc.m_droneCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_turnActCanvas != null && MainFunc.m_currentMenu == MainFunc.m_turnActCanvas)
            vp_TargetEvent.Send(MainFunc.m_turnActCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_PVECanvas != null && MainFunc.m_currentMenu == MainFunc.m_PVECanvas)
            vp_TargetEvent.Send(MainFunc.m_PVECanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_PUNGCanvas != null && MainFunc.m_currentMenu == MainFunc.m_PUNGCanvas)
            vp_TargetEvent.Send(MainFunc.m_PUNGCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_debrisCanvas != null && MainFunc.m_currentMenu == MainFunc.m_debrisCanvas)
            vp_TargetEvent.Send(MainFunc.m_debrisCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);

        // A menu missing from this chain of comparisons gets no back event, so a new menu needs
        // its own null-checked comparison here.
        if (MainFunc.m_BossCLGCanvas != null && MainFunc.m_currentMenu == MainFunc.m_BossCLGCanvas)
            vp_TargetEvent.Send(MainFunc.m_BossCLGCanvas.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
    }
}
