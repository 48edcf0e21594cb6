// Stand-in for SimpleJSON: a JSON node tree read and written through Newtonsoft.Json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        public virtual JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(); }
        }

        public virtual JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(); }
        }

        public virtual string Value
        {
            get { return string.Empty; }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual Dictionary<string, JSONNode> ChildrenDict
        {
            get { return new Dictionary<string, JSONNode>(); }
        }

        public int AsInt
        {
            get
            {
                int v;
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsDouble;
            }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
        }

        public double AsDouble
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }

        public bool AsBool
        {
            get
            {
                bool v;
                return bool.TryParse(Value, out v) ? v : AsDouble != 0.0;
            }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public JSONClass AsObject
        {
            get { return this as JSONClass; }
        }

        internal abstract JToken ToToken();

        internal virtual bool IsNull
        {
            get { return false; }
        }

        public override string ToString()
        {
            return ToToken().ToString(Formatting.None);
        }

        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            using (JsonTextReader reader = new JsonTextReader(new StringReader(aJSON)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Decimal;
                return FromToken(JToken.ReadFrom(reader));
            }
        }

        static JSONNode FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JProperty p in ((JObject)token).Properties())
                    {
                        obj.Add(p.Name, FromToken(p.Value));
                    }
                    return obj;
                case JTokenType.Array:
                    JSONArray arr = new JSONArray();
                    foreach (JToken item in (JArray)token)
                    {
                        arr.Add(FromToken(item));
                    }
                    return arr;
                default:
                    return JSONData.From((JValue)token);
            }
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode d)
        {
            return d is null ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (b is null)
            {
                return a is null || a.IsNull;
            }
            if (a is null)
            {
                return b is JSONNode n && n.IsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : new JSONLazyCreator(); }
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        public void Add(JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        internal override JToken ToToken()
        {
            JArray arr = new JArray();
            m_List.ForEach(n => arr.Add(n.ToToken()));
            return arr;
        }
    }

    public class JSONClass : JSONNode
    {
        readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
        readonly List<string> m_Keys = new List<string>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode n;
                return aKey != null && m_Dict.TryGetValue(aKey, out n) ? n : new JSONLazyCreator();
            }
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < m_Keys.Count ? m_Dict[m_Keys[aIndex]] : new JSONLazyCreator(); }
        }

        public override int Count
        {
            get { return m_Keys.Count; }
        }

        public override Dictionary<string, JSONNode> ChildrenDict
        {
            get { return new Dictionary<string, JSONNode>(m_Dict); }
        }

        public void Add(string aKey, JSONNode aItem)
        {
            if (!m_Dict.ContainsKey(aKey))
            {
                m_Keys.Add(aKey);
            }
            m_Dict[aKey] = aItem;
        }

        internal override JToken ToToken()
        {
            JObject obj = new JObject();
            m_Keys.ForEach(k => obj[k] = m_Dict[k].ToToken());
            return obj;
        }
    }

    public class JSONData : JSONNode
    {
        readonly string m_Data;
        readonly JTokenType m_Type;

        public JSONData(string aData) : this(aData, JTokenType.String)
        {
        }

        JSONData(string aData, JTokenType type)
        {
            m_Data = aData ?? string.Empty;
            m_Type = type;
        }

        internal static JSONData From(JValue v)
        {
            if (v.Type == JTokenType.Boolean)
            {
                return new JSONData((bool)v.Value ? "true" : "false", JTokenType.Boolean);
            }
            if (v.Type == JTokenType.Integer || v.Type == JTokenType.Float)
            {
                return new JSONData(System.Convert.ToString(v.Value, CultureInfo.InvariantCulture), JTokenType.Float);
            }
            return new JSONData(System.Convert.ToString(v.Value, CultureInfo.InvariantCulture), v.Type);
        }

        public override string Value
        {
            get { return m_Data; }
        }

        internal override bool IsNull
        {
            get { return m_Type == JTokenType.Null; }
        }

        internal override JToken ToToken()
        {
            switch (m_Type)
            {
                case JTokenType.Null:
                    return JValue.CreateNull();
                case JTokenType.Boolean:
                    return new JValue(m_Data == "true");
                case JTokenType.Float:
                    return new JRaw(m_Data);
                default:
                    return new JValue(m_Data);
            }
        }
    }

    internal sealed class JSONLazyCreator : JSONNode
    {
        internal override bool IsNull
        {
            get { return true; }
        }

        internal override JToken ToToken()
        {
            return JValue.CreateNull();
        }
    }
}
