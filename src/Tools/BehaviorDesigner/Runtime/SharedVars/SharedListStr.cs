/*
 * Holds a list of strings as a behavior-tree shared variable; the class has no access modifier, so
 * it is internal and usable only within its own assembly.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
	class SharedListStr : SharedVariable
	{
		[SerializeField]
		private List<string> mValue;
		
		public List<string> Value { get { return mValue; } set { mValue = value; } }

		public override object GetValue() { return mValue; }
		public override void SetValue(object value) { mValue = (List<string>)value; }
		public override string ToString() { return mValue == null ? "null" : mValue.Count + " Objects"; }

		public static implicit operator SharedListStr(List<string> value) { SharedListStr sharedListStr = new SharedListStr(); sharedListStr.SetValue(value); return sharedListStr; }
	}
}
