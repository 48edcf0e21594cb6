/*
 * Holds a list of Vector3 points as a behavior-tree shared variable; Value, GetValue and SetValue
 * all read and write the same list reference.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
	public class SharedVec3List : SharedVariable
	{
		[SerializeField]
		private List<Vector3> mValue;
		
		public List<Vector3> Value { get { return mValue; } set { mValue = value; } }

		public override object GetValue() { return mValue; }
		/// <summary>
		/// The cast throws InvalidCastException for a non-list argument; null is stored as is.
		/// </summary>
		public override void SetValue(object value) { mValue = (List<Vector3>)value; }
		public override string ToString() { return mValue == null ? "null" : mValue.Count + " Objects"; }

		public static implicit operator SharedVec3List(List<Vector3> value) { SharedVec3List sharedVec3List = new SharedVec3List(); sharedVec3List.SetValue(value); return sharedVec3List; }
	}
}
