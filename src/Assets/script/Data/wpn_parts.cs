using UnityEngine;

public class wpn_parts : CSVReader 
{
	private static volatile wpn_parts _instance = null;
	private static readonly object lockHelper = new object();

	/// <summary>
	/// 어플리케이션에서 참조할 접근자
	/// </summary>
	public static wpn_parts Instance()
	{
		if(_instance == null) 
		{ 
			lock(lockHelper) //인스턴스가 비어있는 상태에서 여러 Thread가 For문 진입시 방지 
			{
				if(_instance == null) _instance = new wpn_parts();
				_instance.Load("wpn_parts");

			}
		}
		return _instance;
	}
}
