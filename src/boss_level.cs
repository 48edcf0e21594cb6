/*
 * A MonoBehaviour whose static Instance lazily fetches the "boss_level" table from
 * ConfigManager.GetCsvData once, under double-checked locking, and then returns the cached
 * CSVReader.
 */
using UnityEngine;
using System.Xml.Serialization;

public class boss_level:MonoBehaviour
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public boss_level() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("boss_level");
                
			}
		}
		return _instance;
	}
	

}
