/*
 * Static helpers that turn the -1 sentinel into 0, format floats as decimal text, scale
 * backgrounds for a 1280x720 design size, and build MD5 hex digests.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public static class Tools
{
	public const int m_none = -1;
	public const float m_width = 1280.0f;  // 宽度
	public const float m_height = 720.0f;  // 高度

	/// <summary>
	/// Only -1 maps to 0; every other value, including other negatives, is returned unchanged.
	/// </summary>
	public static int getEffectiveValue( int value )
	{
		if( value != m_none )
		{
			return value;
		}
		
		return 0;
	}

	public static string getPercentToFloat(float value)
	{
		// Converting to decimal before multiplying keeps float noise out of the text, and the
		// format drops trailing zeros, so 0.25f becomes "25%".
		return (System.Convert.ToDecimal(value) * 100).ToString("0.############################") + "%";
	}
	
	public static string GetTwoValueAdd(float arg0, float arg1)
	{
		return (System.Convert.ToDecimal(arg0) + System.Convert.ToDecimal(arg1)).ToString("0.############################");
	}	
	
	public static void setFitBGScale(Transform bg)
	{
		float scaleW = Screen.width / m_width;
		float scaleH = Screen.height / m_height;
		
		// The larger ratio wins so the background covers the whole screen and crops on the other
		// axis; 1920x1080 gives 1.5 on both axes.
		if( scaleW > scaleH )
		{
			bg.localScale = new Vector3(scaleW, scaleW, scaleW);
		}
		else
		{
			bg.localScale = new Vector3(scaleH, scaleH, scaleH);
		}
	}
	
	public static string md5(string source) 
	{
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] data = System.Text.Encoding.UTF8.GetBytes(source);
		byte[] md5Data = md5.ComputeHash(data, 0, data.Length);
		md5.Clear();
		
		string destString = "";
		
		for (int i = 0; i < md5Data.Length; i++) 
		{
			// Each byte becomes two lowercase hex digits, so the 16-byte hash yields 32
			// characters.
			destString += System.Convert.ToString(md5Data[i], 16).PadLeft(2, '0');
		}
		
		destString = destString.PadLeft(32, '0');
		
		return destString;
	}
}
