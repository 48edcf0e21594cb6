/*
 * Lazily fetches the "MultiLanguage" table, which getMultiLanById reads, from
 * ConfigManager.GetCsvData on the first Instance call, caching it under double-checked locking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class MultiLanguage
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public MultiLanguage() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("MultiLanguage");
                
			}
		}
		return _instance;
	}
	

}
