/*
 * Lazily fetches the "chiji_name" table as a CSVReader from ConfigManager.GetCsvData on the first
 * Instance call, then returns the cached reader, using double-checked locking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class chiji_name
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public chiji_name() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("chiji_name");
                
			}
		}
		return _instance;
	}
	

}
