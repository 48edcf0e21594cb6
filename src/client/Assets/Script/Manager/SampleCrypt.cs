// 简单加密: 逐字节与前一个密文字节及固定密钥异或(原地)
public static class SampleCrypt
{
    private const int KEY = 0x5A;

    public static void Encode(char[] buf, int len)
    {
        int prev = 0;
        for (int i = 0; i < len; i++)
        {
            buf[i] = (char)(((buf[i] & 0xff) ^ prev ^ KEY) & 0xff);
            prev = buf[i];
        }
    }
}
