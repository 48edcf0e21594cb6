using UnityEngine;
using ProtoBuf;
using Ionic.Zip;

public class HttpCrypt
{

    static int MAX_CRYPT_SIZE = 16 * 1024;
    static char[] m_szCrypt = new char[MAX_CRYPT_SIZE];
    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="inbuf"></param>
    /// <param name="inlen"></param>
    /// <param name="outbuf"></param>
    /// <param name="outlen"></param>
    /// <returns></returns>
    public static bool Encrypt(char[] inbuf, int inlen, ref char[] outbuf, ref int outlen)
    {
        if (inlen + 2 > m_szCrypt.Length / 2)
        {
            return false;
        }

        char[] pszTemp = new char[MAX_CRYPT_SIZE];
        int wCrc16 = CRC16.CalcCRC16(inbuf, inlen);
        pszTemp[0] = (char)((wCrc16 >> 8) & 0xff);
        pszTemp[1] = (char)(wCrc16 & 0xff);

        mem_copy(pszTemp, 2, inbuf, 0, inlen);

        SampleCrypt.Encode(pszTemp, inlen+2);

        return false;
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="inbuf"></param>
    /// <param name="inlen"></param>
    /// <param name="outbuf"></param>
    /// <param name="outlen"></param>
    /// <returns></returns>
    public static bool Decrypt(string inbuf, int inlen, ref string outbuf, ref int outlen)
    {
        return false;
    }
    /// <summary>
    /// 十六进制编码
    /// </summary>
    /// <param name="pszBuf"></param>
    /// <param name="len"></param>
    /// <param name="outbuf"></param>
    /// <param name="outlen"></param>
    /// <returns></returns>
    static bool EncodeBase16(char[] pszBuf, int len, ref char[] outbuf, ref int outlen)
    {
        return false;
    }
    /// <summary>
    /// 十六进制解码
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    static int Digit(char c)
    {
        return 0;
    }

    //拷贝实现
    public static void mem_copy(char[] dst, int dst_offst, char[] src, int src_offst, int len)
    {
        for (int i = 0; i < len; i++)
        {
            dst[dst_offst++] = src[src_offst++];
        }
 
    }
}
