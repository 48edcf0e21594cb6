/*
 * Lazily fetches the "Factory_7" table as a CSVReader from ConfigManager.GetCsvData on the first
 * Instance call, then returns the cached reader, using double-checked locking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Factory_7
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public Factory_7() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("Factory_7");
                
			}
		}
		return _instance;
	}
	

}
