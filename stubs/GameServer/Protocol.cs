// Stand-in for the game's server: the request and reply messages of each command, from the protocol itself: the command
// numbers (pvp.CSCmdType, CS_X_REQ answered by CS_X_RES) and the message classes named after them (XReq or CSXReq,
// XRes or CSXRes); a reply filled as a server with nothing running fills it: every nested message present and empty,
// lists empty, numbers 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ProtoBuf;
using pvp;

static class Protocol
{
    static readonly Dictionary<uint, KeyValuePair<uint, Type>> s_replies = Replies();
    static readonly Dictionary<uint, Type> s_requests = Messages("Req");

    // The reply's command and message for a request's command; an unknown command is answered with itself, empty.
    public static uint Reply(uint cmd, out object message)
    {
        KeyValuePair<uint, Type> reply;
        if (!s_replies.TryGetValue(cmd, out reply))
        {
            message = null;
            return cmd;
        }
        message = reply.Value == null ? null : Empty(reply.Value, new HashSet<Type>());
        return reply.Key;
    }

    // The request's message read from its bytes; null for a command without a message class.
    public static object Request(uint cmd, byte[] body)
    {
        Type type;
        if (!s_requests.TryGetValue(cmd, out type))
        {
            return null;
        }
        using (MemoryStream stream = new MemoryStream(body))
        {
            return Serializer.NonGeneric.Deserialize(type, stream);
        }
    }

    public static byte[] Pack(object message)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            if (message != null)
            {
                Serializer.NonGeneric.Serialize(stream, message);
            }
            return stream.ToArray();
        }
    }

    static Dictionary<uint, KeyValuePair<uint, Type>> Replies()
    {
        Dictionary<uint, Type> messages = Messages("Res");
        Dictionary<uint, KeyValuePair<uint, Type>> replies = new Dictionary<uint, KeyValuePair<uint, Type>>();
        foreach (CSCmdType request in Enum.GetValues(typeof(CSCmdType)))
        {
            CSCmdType reply;
            string name = request.ToString();
            if (name.EndsWith("_REQ") && Enum.TryParse(name.Substring(0, name.Length - 4) + "_RES", out reply))
            {
                Type message;
                messages.TryGetValue((uint)reply, out message);
                replies[(uint)request] = new KeyValuePair<uint, Type>((uint)reply, message);
            }
        }
        return replies;
    }

    // The message class of each command whose name ends in the suffix (CS_X_REQ: XReq or CSXReq).
    static Dictionary<uint, Type> Messages(string suffix)
    {
        Dictionary<string, Type> messages = new Dictionary<string, Type>();
        foreach (Type type in typeof(CSCmdType).Assembly.GetTypes())
        {
            if (type.IsClass && type.Name.EndsWith(suffix) && type.IsDefined(typeof(ProtoContractAttribute), false))
            {
                messages[Key(type.Name)] = type;
            }
        }
        Dictionary<uint, Type> named = new Dictionary<uint, Type>();
        List<CSCmdType> unnamed = new List<CSCmdType>();
        foreach (CSCmdType cmd in Enum.GetValues(typeof(CSCmdType)))
        {
            Type message;
            if (!cmd.ToString().EndsWith("_" + suffix.ToUpperInvariant()))
            {
                continue;
            }
            if (messages.TryGetValue(Key(cmd.ToString()), out message))
            {
                named[(uint)cmd] = message;
                messages.Remove(Key(cmd.ToString()));
            }
            else
            {
                unnamed.Add(cmd);
            }
        }
        // A command whose name has a slip (CS_ENTER_LEVLE_RES for EnterLevelRes) takes the one message left a letter away.
        foreach (CSCmdType cmd in unnamed)
        {
            foreach (KeyValuePair<string, Type> message in messages)
            {
                if (Distance(Key(cmd.ToString()), message.Key) <= 1)
                {
                    named[(uint)cmd] = message.Value;
                }
            }
        }
        return named;
    }

    // CS_GET_UID_RES, GetUidRes and CSGetUidRes all read GETUIDRES.
    static string Key(string name)
    {
        string key = name.Replace("_", string.Empty).ToUpperInvariant();
        return key.StartsWith("CS") ? key.Substring(2) : key;
    }

    // Edits (a letter changed, added, dropped or two swapped) from a to b.
    static int Distance(string a, string b)
    {
        int[,] d = new int[a.Length + 1, b.Length + 1];
        for (int i = 0; i <= a.Length; i++)
        {
            for (int j = 0; j <= b.Length; j++)
            {
                d[i, j] = i == 0 || j == 0 ? i + j : Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
                if (i > 1 && j > 1 && a[i - 1] == b[j - 2] && a[i - 2] == b[j - 1])
                {
                    d[i, j] = Math.Min(d[i, j], d[i - 2, j - 2] + 1);
                }
            }
        }
        return d[a.Length, b.Length];
    }

    static object Empty(Type type, HashSet<Type> outer)
    {
        object message = Activator.CreateInstance(type);
        outer.Add(type);
        foreach (PropertyInfo member in type.GetProperties())
        {
            Type part = member.PropertyType;
            if (member.CanWrite && member.IsDefined(typeof(ProtoMemberAttribute), false) && part.IsClass
                && part.IsDefined(typeof(ProtoContractAttribute), false) && !outer.Contains(part))
            {
                member.SetValue(message, Empty(part, outer));
            }
        }
        outer.Remove(type);
        return message;
    }
}
