/*
 * Holds a dictionary from Vector3 positions to Blindage entries as a behavior-tree shared
 * variable, read and written through typed Value or untyped GetValue and SetValue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
	public class SharedDicVec3 : SharedVariable
	{
		[SerializeField]
		private Dictionary<Vector3, Blindage> mValue;
		
		public Dictionary<Vector3, Blindage> Value { get { return mValue; } set { mValue = value; } }

		public override object GetValue() { return mValue; }
		public override void SetValue(object value) { mValue = (Dictionary<Vector3, Blindage>)value; }
		/// <summary>
		/// Reports only the entry count, e.g. "3 Objects", or "null" when no dictionary is set.
		/// </summary>
		public override string ToString() { return mValue == null ? "null" : mValue.Count + " Objects"; }

		public static implicit operator SharedDicVec3(Dictionary<Vector3, Blindage> value) { SharedDicVec3 sharedDicVec3 = new SharedDicVec3(); sharedDicVec3.SetValue(value); return sharedDicVec3; }
	}
}
