/*
 * On pointer release, spawns m_clicEff under this object at the touch point, converted from screen
 * pixels to canvas units, and destroys it after one second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LoadingClickEff : MonoBehaviour , IPointerDownHandler ,IPointerUpHandler {

    public GameObject m_clicEff;
    public void OnPointerDown(PointerEventData eventData)
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GameObject go;
        go = Instantiate(m_clicEff.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
        Destroy(go, 1);
        go.transform.SetParent(transform);
        go.AddComponent<RectTransform>();
        go.transform.localScale = Vector3.one;
        RectTransform rect = go.GetComponent<RectTransform>();
        rect.anchoredPosition3D = new Vector3(WordToScenePoint(eventData.position).x, 
            WordToScenePoint(eventData.position).y, -200);
    }

    /// <summary>
    /// Needs an active object named Canvas with a CanvasScaler. The scale blends the width and
    /// height ratios linearly by matchWidthOrHeight. Example: reference 1280x720 on a 1920x1080
    /// screen with match 0.5 gives 1.5, so (960,540) becomes (640,360).
    /// </summary>
    public static Vector2  WordToScenePoint(Vector2 wordPosition)
    {
        UnityEngine.UI.CanvasScaler canvas = GameObject.Find("Canvas").gameObject.GetComponent<UnityEngine.UI.CanvasScaler>();
        float _defaultWidth = canvas.referenceResolution.x,
              _defaultHeight = canvas.referenceResolution.y;
        float scale = (Screen.width / canvas.referenceResolution.x) * (1 - canvas.matchWidthOrHeight)
                                    + (Screen.height / canvas.referenceResolution.y) * (canvas.matchWidthOrHeight);
        Vector2 outpute = new Vector2(wordPosition.x / scale, 
                                      wordPosition.y / scale);
        return outpute;
    }
}
