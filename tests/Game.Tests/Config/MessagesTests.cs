using System;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using Xunit;

// Every protobuf message class of the game round-trips through Network.PackCodec with a field set.
public class MessagesTests
{
    static object Sample(Type t)
    {
        if (t == typeof(string)) return "abc";
        if (t == typeof(bool)) return true;
        if (t.IsEnum) return Enum.GetValues(t).Cast<object>().Last();
        if (t.IsPrimitive && t != typeof(char) && t != typeof(IntPtr)) return Convert.ChangeType(7, t);
        return null;
    }

    [Fact]
    public void EveryMessageRoundTripsThroughPackCodec()
    {
        var messages = typeof(ConfigManager).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericType && t.GetCustomAttribute<ProtoContractAttribute>() != null
                && t.GetConstructor(Type.EmptyTypes) != null).ToList();
        Assert.True(messages.Count > 30, "messages found: " + messages.Count);
        MethodInfo deserialize = typeof(Network.PackCodec).GetMethod("Deserialize");
        foreach (Type t in messages)
        {
            object msg = Activator.CreateInstance(t);
            PropertyInfo p = t.GetProperties().FirstOrDefault(x => x.GetCustomAttribute<ProtoMemberAttribute>() != null
                && x.CanWrite && Sample(x.PropertyType) != null);
            FieldInfo f = t.GetFields().FirstOrDefault(x => x.GetCustomAttribute<ProtoMemberAttribute>() != null
                && Sample(x.FieldType) != null);
            object value = p != null ? Sample(p.PropertyType) : f != null ? Sample(f.FieldType) : null;
            if (p != null) p.SetValue(msg, value);
            else if (f != null) f.SetValue(msg, value);
            byte[] bytes = Network.PackCodec.Serialize(msg);
            object back = deserialize.MakeGenericMethod(t).Invoke(null, new object[] { bytes });
            Assert.True(back != null, t.FullName);
            object got = p != null ? p.GetValue(back) : f != null ? f.GetValue(back) : null;
            Assert.True(Equals(value, got), t.FullName + ": " + value + " != " + got);
        }
    }
}
