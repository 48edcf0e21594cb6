using System;
using System.IO;
using ProtoBuf;

namespace Network
{
    public static class PackCodec
    {
        public static byte[] Serialize(object msg)
        {
            if (msg == null)
            {
                return new byte[0];
            }
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer.NonGeneric.Serialize(stream, msg);
                return stream.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] content)
        {
            if (content == null)
            {
                return default(T);
            }
            try
            {
                using (MemoryStream stream = new MemoryStream(content))
                {
                    return Serializer.Deserialize<T>(stream);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("PackCodec " + typeof(T).Name + ": " + e.Message);
                return default(T);
            }
        }
    }
}
