using UnityEngine;

public class enemy_endless : CSVReader 
{
	private static volatile enemy_endless _instance = null;
	private static readonly object lockHelper = new object();

	/// <summary>
	/// 어플리케이션에서 참조할 접근자
	/// </summary>
	public static enemy_endless Instance()
	{
		if(_instance == null) 
		{ 
			lock(lockHelper) //인스턴스가 비어있는 상태에서 여러 Thread가 For문 진입시 방지 
			{
				if(_instance == null) _instance = new enemy_endless();
				_instance.Load("enemy_endless");
				
			}
		}
		return _instance;
	}
}
