/*
 * Slides a RectTransform panel in and out with DOTween, using the anchored position captured in
 * zAwake as its home. zAwake must run first because both methods use that position.
 */
using DG.Tweening;
using UnityEngine;

public class PUBGAnimNextS : MonoBehaviour
{
    private RectTransform MyNextSceneBoard;
    private Vector3 m_posSceneBoard;

    private float duration = 1.5f;

    public void zAwake()
    {
        MyNextSceneBoard = transform.GetComponent<RectTransform>();
        m_posSceneBoard = MyNextSceneBoard.anchoredPosition3D;
        RestAnim();
    }

    public void HideAnim()
    {
        // The target x is the home x times -143, so a home x of 2 becomes -286; y and z stay the
        // same.
        MyNextSceneBoard.DOAnchorPos3D(new Vector3(m_posSceneBoard.x * -143, m_posSceneBoard.y, m_posSceneBoard.z), duration);
    }

    public void RestAnim()
    {
        MyNextSceneBoard.anchoredPosition3D = new Vector3(m_posSceneBoard.x, m_posSceneBoard.y * 651, m_posSceneBoard.z);
        MyNextSceneBoard.DOAnchorPos3D(m_posSceneBoard, duration);
    }
}
