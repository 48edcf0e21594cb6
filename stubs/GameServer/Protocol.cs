// Stand-in for the game's server: the reply message of each command, from the protocol itself: the command numbers
// (pvp.CSCmdType, CS_X_REQ answered by CS_X_RES) and the message classes named after them (XRes or CSXRes),
// filled as a server with nothing running fills them: every nested message present and empty, lists empty, numbers 0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ProtoBuf;
using pvp;

static class Protocol
{
    static readonly Dictionary<uint, KeyValuePair<uint, Type>> s_replies = Replies();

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
        Dictionary<string, Type> messages = new Dictionary<string, Type>();
        foreach (Type type in typeof(CSCmdType).Assembly.GetTypes())
        {
            if (type.IsClass && type.Name.EndsWith("Res") && type.IsDefined(typeof(ProtoContractAttribute), false))
            {
                messages[Key(type.Name)] = type;
            }
        }
        Dictionary<uint, KeyValuePair<uint, Type>> replies = new Dictionary<uint, KeyValuePair<uint, Type>>();
        List<CSCmdType> unnamed = new List<CSCmdType>();
        foreach (CSCmdType request in Enum.GetValues(typeof(CSCmdType)))
        {
            CSCmdType reply;
            string name = request.ToString();
            if (!name.EndsWith("_REQ") || !Enum.TryParse(name.Substring(0, name.Length - 4) + "_RES", out reply))
            {
                continue;
            }
            Type message;
            if (messages.TryGetValue(Key(reply.ToString()), out message))
            {
                messages.Remove(Key(reply.ToString()));
            }
            else
            {
                unnamed.Add(reply);
            }
            replies[(uint)request] = new KeyValuePair<uint, Type>((uint)reply, message);
        }
        // A command whose name has a slip (CS_ENTER_LEVLE_RES for EnterLevelRes) takes the one message left a letter away.
        foreach (CSCmdType reply in unnamed)
        {
            foreach (KeyValuePair<string, Type> message in messages)
            {
                if (Distance(Key(reply.ToString()), message.Key) <= 1)
                {
                    replies[(uint)reply - 1] = new KeyValuePair<uint, Type>((uint)reply, message.Value);
                }
            }
        }
        return replies;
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
