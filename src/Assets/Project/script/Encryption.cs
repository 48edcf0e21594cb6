public class Encryption
{
    private static readonly byte[] m_key = System.Text.Encoding.UTF8.GetBytes("sr.pvp.key");

    public byte[] Encrypt(byte[] datas)
    {
        return Xor(datas);
    }

    public byte[] Decrypt(byte[] datas)
    {
        return Xor(datas);
    }

    private byte[] Xor(byte[] datas)
    {
        byte[] result = new byte[datas.Length];
        for (int i = 0; i < datas.Length; i++)
        {
            result[i] = (byte)(datas[i] ^ m_key[i % m_key.Length] ^ (byte)i);
        }
        return result;
    }
}
