/*
 * Lazily fetches the "drop" table as a CSVReader from ConfigManager.GetCsvData on the first
 * Instance call, then returns the cached reader, using double-checked locking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class drop
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public drop() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("drop");
                
			}
		}
		return _instance;
	}
	

}
