using UnityEngine;
using System.Xml.Serialization;

public class BuffConfig
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public BuffConfig() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("BuffConfig");
                
			}
		}
		return _instance;
	}
	

}
