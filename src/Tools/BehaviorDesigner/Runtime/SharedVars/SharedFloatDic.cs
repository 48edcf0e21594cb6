/*
 * Holds a dictionary from string keys to float values as a behavior-tree shared variable; the
 * implicit conversion wraps the given dictionary reference through SetValue without copying it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
	public class SharedFloatDic : SharedVariable
	{
		[SerializeField]
		private Dictionary<string,float> mValue;
		
		public Dictionary<string,float> Value { get { return mValue; } set { mValue = value; } }

		public override object GetValue() { return mValue; }
		public override void SetValue(object value) { mValue = (Dictionary<string,float>)value; }
		/// <summary>
		/// Reports only the entry count, or "null" when unset.
		/// </summary>
		public override string ToString() { return mValue == null ? "null" : mValue.Count + " Objects"; }

		public static implicit operator SharedFloatDic(Dictionary<string,float> value) { SharedFloatDic sharedFloatDic = new SharedFloatDic(); sharedFloatDic.SetValue(value); return sharedFloatDic; }
	}
}
