/*
 * Bridges the debug panel to camera tuning. A UI object's name selects a parameter by the digit 1
 * to 6 it contains. Digits 1, 4 and 5 act on the CameraRoot CameraRootController, and digits 2, 3
 * and 6 act on the Main Camera FPSCameraController.
 */
using UnityEngine;

public class DebugUIManager : MonoBehaviour
{
	void Start () 
    {
   
	}
	

	void Update () 
    {
	}

    /// <summary>
    /// Reports the unit value for the parameter. The checks run from 1 to 6 and the first digit
    /// found wins, so "Text_12" reads case 1. Names without a digit get an empty string.
    /// </summary>
    public static string GetEditorDefaultInfo(string name)
    {
        if (name.Contains("1"))
        {
            float out1 = GameObject.Find("CameraRoot").GetComponent<CameraRootController>().GetSpeedUnit();
            return out1.ToString();  
        }
        else if (name.Contains("2"))
        {
            // Digits 2 and 3 both report the FOV unit, and digits 4 and 5 both report the angle
            // unit.
            float out1 = GameObject.Find("Main Camera").GetComponent<FPSCameraController>().GetFovUnit();
            return out1.ToString();  
        }
        else if (name.Contains("3"))
        {
            float out1 = GameObject.Find("Main Camera").GetComponent<FPSCameraController>().GetFovUnit();
            return out1.ToString();  
        }
        else if (name.Contains("4"))
        {
            float out1 = GameObject.Find("CameraRoot").GetComponent<CameraRootController>().GetAngleUnit();
            return out1.ToString();   
        }
        else if (name.Contains("5"))
        {
            float out1 = GameObject.Find("CameraRoot").GetComponent<CameraRootController>().GetAngleUnit();
            return out1.ToString();
        }
        else if (name.Contains("6"))
             return GameObject.Find("Main Camera").GetComponent<FPSCameraController>().GetSmoothUnit().ToString();
        else
            return string.Empty;
    }

    /// <summary>
    /// Unlike the getter, every digit present applies, so a name with two digits writes two
    /// parameters. FOV and angle values are truncated to int, so 45.7 sets 45.
    /// </summary>
    public static void SetGameInfo(string name,float value)
    {
        if (name.Contains("1"))
        { 
          GameObject.Find("CameraRoot").GetComponent<CameraRootController>().CameraMoveSpeed = value;
        }
        if (name.Contains("2"))
        {
            GameObject.Find("Main Camera").GetComponent<FPSCameraController>().maxFov = (int)value;
        }
        if (name.Contains("3"))
        {
            GameObject.Find("Main Camera").GetComponent<FPSCameraController>().minFov = (int)value;
        }
        if (name.Contains("4"))
        {
            GameObject.Find("CameraRoot").GetComponent<CameraRootController>().m_DownAngle = (int)value;
        }
        if (name.Contains("5"))
        {
            GameObject.Find("CameraRoot").GetComponent<CameraRootController>().m_UpAngle = (int)value;
        }
        if (name.Contains("6"))
        {
            GameObject.Find("Main Camera").GetComponent<FPSCameraController>().SetSmooth(value);
        }
    }
}
