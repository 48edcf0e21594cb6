// CRC-16/CCITT (多项式 0x1021, 初值 0xFFFF), 按字节低8位计算
public static class CRC16
{
    public static int CalcCRC16(char[] buf, int len)
    {
        int crc = 0xFFFF;
        for (int i = 0; i < len; i++)
        {
            crc ^= (buf[i] & 0xff) << 8;
            for (int b = 0; b < 8; b++)
            {
                crc = ((crc & 0x8000) != 0 ? (crc << 1) ^ 0x1021 : crc << 1) & 0xFFFF;
            }
        }
        return crc;
    }
}
