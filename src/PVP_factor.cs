/*
 * Holds eight float factors that protobuf serializes under member tags 1 to 8. Separately, a
 * static Instance fetches the "PVP_factor" table as a CSVReader from ConfigManager.GetCsvData
 * once, under double-checked locking, and returns the cached reader afterwards; this class does
 * not copy table values into the fields.
 */
using UnityEngine;
using System.Xml.Serialization;
using ProtoBuf;

[ProtoContract]
public class PVP_factor
{
	[ProtoMember(1)] public float enemy_item_demage;
	[ProtoMember(2)] public float enemy_atk_demage;
	[ProtoMember(3)] public float enemy_sniper_demage;
	[ProtoMember(4)] public float enemy_connon_demage;
	[ProtoMember(5)] public float enemy_defense;
	[ProtoMember(6)] public float enemy_hp;
	[ProtoMember(7)] public float enemy_connon_hp;
	[ProtoMember(8)] public float enemy_fort_hp;

	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();

	public PVP_factor() { }
	public static CSVReader Instance ()
	{

		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("PVP_factor");
                
			}
		}
		return _instance;
	}
	

}
