// Stand-in for the game's server: the client's wire format (see HttpUtility and ServerAdress in src/).
using System;
using System.Text;
using Ionic.Zlib;

static class Wire
{
    const int HeadSize = 4;
    const byte FlagEncrypt = 1;
    static readonly byte[] Key = Encoding.UTF8.GetBytes("sr.pvp.key");

    // Request: [zlib([cmd:4 BE][protobuf]) encrypted if flag][flag]. Reply: [encrypted zlib([cmd:4 BE][protobuf])][1],
    // the reply's command and message given by answer for the request's command and message.
    public static byte[] ReplyFrame(byte[] body, Func<uint, byte[], (uint, byte[])> answer)
    {
        if (body.Length < 2)
        {
            return null;
        }
        byte flag = body[body.Length - 1];
        byte[] packed = new byte[body.Length - 1];
        Array.Copy(body, packed, packed.Length);
        if ((flag & FlagEncrypt) != 0)
        {
            packed = Xor(packed);
        }
        byte[] frame = ZlibStream.UncompressBuffer(packed);
        if (frame.Length < HeadSize)
        {
            return null;
        }
        byte[] request = new byte[frame.Length - HeadSize];
        Array.Copy(frame, HeadSize, request, 0, request.Length);
        (uint cmd, byte[] message) = answer((uint)(frame[0] << 24 | frame[1] << 16 | frame[2] << 8 | frame[3]), request);
        byte[] reply = new byte[HeadSize + message.Length];
        reply[0] = (byte)(cmd >> 24);
        reply[1] = (byte)(cmd >> 16);
        reply[2] = (byte)(cmd >> 8);
        reply[3] = (byte)cmd;
        Array.Copy(message, 0, reply, HeadSize, message.Length);
        return Seal(ZlibStream.CompressBuffer(reply));
    }

    // The JSON services (season ranks and scores): [encrypted (zlib when asked) JSON][1].
    public static byte[] ReplyJson(string json, bool zlib)
    {
        byte[] data = Encoding.UTF8.GetBytes(json);
        return Seal(zlib ? ZlibStream.CompressBuffer(data) : data);
    }

    static byte[] Seal(byte[] data)
    {
        byte[] crypted = Xor(data);
        byte[] result = new byte[crypted.Length + 1];
        Array.Copy(crypted, result, crypted.Length);
        result[crypted.Length] = FlagEncrypt;
        return result;
    }

    static byte[] Xor(byte[] datas)
    {
        byte[] result = new byte[datas.Length];
        for (int i = 0; i < datas.Length; i++)
        {
            result[i] = (byte)(datas[i] ^ Key[i % Key.Length] ^ (byte)i);
        }
        return result;
    }
}
