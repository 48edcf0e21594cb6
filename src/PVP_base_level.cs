/*
 * Lazily fetches the "PVP_base_level" table as a CSVReader from ConfigManager.GetCsvData on the
 * first Instance call, then returns the cached reader, using double-checked locking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PVP_base_level
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public PVP_base_level() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("PVP_base_level");
                
			}
		}
		return _instance;
	}
	

}
