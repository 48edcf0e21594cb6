/*
 * Subclasses CSVReader itself rather than wrapping one: the first Instance call constructs an
 * endless_level_all2 and calls Load("endless_level_all2"), which reads that Resources text asset,
 * with double-checked locking guarding creation.
 */
using UnityEngine;
using System.Xml.Serialization;

public class endless_level_all2 : CSVReader
{
	private static volatile endless_level_all2 _instance = null;
	private static readonly object lockHelper = new object();

	public endless_level_all2() { }
	public static endless_level_all2 Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
                {
                    _instance = new endless_level_all2();
                    _instance.Load("endless_level_all2");
                }
                    
                
			}
		}
		return _instance;
	}
	

}
