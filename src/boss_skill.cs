/*
 * Lazily fetches the "boss_skill" table as a CSVReader from ConfigManager.GetCsvData on the first
 * Instance call, then returns the cached reader, using double-checked locking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class boss_skill
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public boss_skill() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("boss_skill");
                
			}
		}
		return _instance;
	}
	

}
