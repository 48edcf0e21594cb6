/*
 * Plain data holder for a view frustum's six clipping values and an orthographic flag, all set by
 * its one constructor.
 */
using UnityEngine;

public class UnFrustum  {

	public float left = 0;
	public float right= 0;
	public float top= 0;
	public float bottom= 0;
	public float near= 0.0f;
	public float far= 0.0f;
	public bool ortho=false;
	public UnFrustum(float fLeft,float fRight,float fTop,float fBottom ,float fNear ,float fFar ,bool bOrtho )
	{
		left = fLeft;
		right = fRight;
		top = fTop;
		bottom= fBottom;
		near = fNear;
		far = fFar;
		ortho = bOrtho;
	}
}
