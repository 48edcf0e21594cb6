/*
 * Lazily fetches the "endless_point" table as a CSVReader from ConfigManager.GetCsvData on the
 * first Instance call, then returns the cached reader, using double-checked locking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class endless_point
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public endless_point() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("endless_point");
                
			}
		}
		return _instance;
	}
	

}
