// Stand-in for CodeStage Anti-Cheat Toolkit (obscured numbers): plain replacement that holds the value as is.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable, IFormattable
    {
        private int m_value;

        private ObscuredInt(int value)
        {
            m_value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.m_value;
        }

        public int ToInt32()
        {
            return m_value;
        }

        public static ObscuredInt operator ++(ObscuredInt value)
        {
            return new ObscuredInt(value.m_value + 1);
        }

        public static ObscuredInt operator --(ObscuredInt value)
        {
            return new ObscuredInt(value.m_value - 1);
        }

        public bool Equals(ObscuredInt other)
        {
            return m_value.Equals(other.m_value);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt other && Equals(other);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public int CompareTo(ObscuredInt other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public int CompareTo(object obj)
        {
            return obj is ObscuredInt other ? CompareTo(other) : m_value.CompareTo(obj);
        }

        public override string ToString()
        {
            return m_value.ToString();
        }

        public string ToString(string format)
        {
            return m_value.ToString(format);
        }

        public string ToString(IFormatProvider provider)
        {
            return m_value.ToString(provider);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return m_value.ToString(format, provider);
        }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IComparable, IFormattable
    {
        private float m_value;

        private ObscuredFloat(float value)
        {
            m_value = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.m_value;
        }

        public static ObscuredFloat operator ++(ObscuredFloat value)
        {
            return new ObscuredFloat(value.m_value + 1);
        }

        public static ObscuredFloat operator --(ObscuredFloat value)
        {
            return new ObscuredFloat(value.m_value - 1);
        }

        public bool Equals(ObscuredFloat other)
        {
            return m_value.Equals(other.m_value);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat other && Equals(other);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public int CompareTo(ObscuredFloat other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public int CompareTo(object obj)
        {
            return obj is ObscuredFloat other ? CompareTo(other) : m_value.CompareTo(obj);
        }

        public override string ToString()
        {
            return m_value.ToString();
        }

        public string ToString(string format)
        {
            return m_value.ToString(format);
        }

        public string ToString(IFormatProvider provider)
        {
            return m_value.ToString(provider);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return m_value.ToString(format, provider);
        }
    }

    [Serializable]
    public struct ObscuredDouble : IEquatable<ObscuredDouble>, IComparable<ObscuredDouble>, IComparable, IFormattable
    {
        private double m_value;

        private ObscuredDouble(double value)
        {
            m_value = value;
        }

        public static implicit operator ObscuredDouble(double value)
        {
            return new ObscuredDouble(value);
        }

        public static implicit operator double(ObscuredDouble value)
        {
            return value.m_value;
        }

        public static ObscuredDouble operator ++(ObscuredDouble value)
        {
            return new ObscuredDouble(value.m_value + 1);
        }

        public static ObscuredDouble operator --(ObscuredDouble value)
        {
            return new ObscuredDouble(value.m_value - 1);
        }

        public bool Equals(ObscuredDouble other)
        {
            return m_value.Equals(other.m_value);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredDouble other && Equals(other);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public int CompareTo(ObscuredDouble other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public int CompareTo(object obj)
        {
            return obj is ObscuredDouble other ? CompareTo(other) : m_value.CompareTo(obj);
        }

        public override string ToString()
        {
            return m_value.ToString();
        }

        public string ToString(string format)
        {
            return m_value.ToString(format);
        }

        public string ToString(IFormatProvider provider)
        {
            return m_value.ToString(provider);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return m_value.ToString(format, provider);
        }
    }
}
