/*
 * Lazily fetches the "PVP_clearing" table as a CSVReader from ConfigManager.GetCsvData on the
 * first Instance call, then returns the cached reader, using double-checked locking.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PVP_clearing
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public PVP_clearing() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("PVP_clearing");
                
			}
		}
		return _instance;
	}
	

}
