public static class PackCodec
{
    public static byte[] Serialize(object msg)
    {
        return Network.PackCodec.Serialize(msg);
    }

    public static T Deserialize<T>(byte[] content)
    {
        return Network.PackCodec.Deserialize<T>(content);
    }
}
