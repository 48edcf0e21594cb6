/*
 * Lets a GenericVariable, which pairs a SharedVariable with a type name that defaults to
 * "SharedString", be stored and passed as a SharedVariable. This works through the boxed
 * GetValue/SetValue overrides and an implicit conversion.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class GenericVariable
    {
        [SerializeField] public SharedVariable value;
        [SerializeField] public string type = "SharedString";
    }

    [Serializable]
    public class SharedGenericVariable : SharedVariable
    {
        [SerializeField] private GenericVariable mValue;

        public GenericVariable Value
        {
            get { return this.mValue; }
            set { this.mValue = value; }
        }

        public override object GetValue()
        {
            return this.mValue;
        }

        public override void SetValue(object value)
        {
            // The cast throws InvalidCastException for any non-null object that is not a
            // GenericVariable; null is stored as is.
            this.mValue = (GenericVariable)value;
        }

        public override string ToString()
        {
            return (this.mValue == null) ? "null" : this.mValue.ToString();
        }

        public static implicit operator SharedGenericVariable(GenericVariable value)
        {
            // Each conversion builds a new wrapper, so two conversions of one GenericVariable
            // share the value but not the wrapper.
            SharedGenericVariable retValue = new SharedGenericVariable();
            retValue.SetValue(value);
            return retValue;
        }
    }
}
