/*
 * Chooses the game server base address from a debug switch and a one-way change flag. It builds
 * service URLs from that address through GameServerSetting.Map, and wraps one shared encryption
 * instance and zlib decompression for request and response bytes.
 */
using UnityEngine;

public class ServerAdress {

	static string m_alladdress;

	public static string AllAddress
	{
		get
		{
			
			if(FunctionSwitch.m_isDebug)
			{
				m_alladdress = testInAdd;
			}
			else
			{
				if(!m_change)
				{
					m_alladdress = ipadd;

				}
				else
				{

					m_alladdress = stradd;
				}
			}
			return m_alladdress;
		}
		set
		{
			// The assigned value is not read. Outside debug mode this sets m_change, after which
			// every get returns stradd.
			if(!FunctionSwitch.m_isDebug)
			{
				m_change = true;
				if (m_alladdress == ipadd)
				{
					
					m_alladdress = stradd;
				}
				else
				{
					
					m_alladdress = ipadd;
				}
			}

		} 

	}

	static bool m_change = false;

	//************下面是一些端口特殊调用*************

	//pvp 的地址接口
	public static string  PVPAddress
	{
		get{
			// Each service URL is the current base address plus a port and path, passed through
			// GameServerSetting.Map.
			string addVar = AllAddress;
			return GameServerSetting.Map(addVar+":9080/");
		}
	}

	//无尽战场的接口
	public static string EndlessMarchAddress
	{
		get{
			string addVar = AllAddress;
			return GameServerSetting.Map(addVar+":9080/");
		}
	}


	//切服的服务器最新的版本号
	public static string TimeServerAddress
	{
		get{
			string addVar =AllAddress;
			return GameServerSetting.Map(addVar+ ":9300/braredex");
		}
	}

	static string testInAdd ="http://192.168.1.252";
	static string ipadd = "http://203.0.113.10";
	static string stradd = "http://game.example";
	public static byte[] DataEncrypt(string content)
	{
		return encry.Encrypt(System.Text.Encoding.UTF8.GetBytes(content));
	}

	public static byte[] DataDecode(byte[] datas)
	{
		// The last byte is dropped before decryption: a 17-byte input decrypts its first 16 bytes.
		// An empty array gives a length of -1, and the allocation throws.
		byte[] temp = new byte[datas.Length - 1];
		for(int i = 0; i < datas.Length - 1; i ++)
		{
			temp[i] = datas[i];
		}
		
		byte[] decrpt = encry.Decrypt(temp);

		return decrpt;
	}

	public static byte[] Uncompress(byte[] datas)
	{
		return Ionic.Zlib.ZlibStream.UncompressBuffer(datas);
	}

	static Encryption encry = new Encryption();
}
