using System;

public static class GameServerSetting
{
    public const string ENV_NAME = "GAME_SERVER_URL";
    public const int DEFAULT_PORT = 9080;

    private static string m_url;

    // Read once at start from GAME_SERVER_URL; every server address of the game is taken onto it.
    public static string Url
    {
        get
        {
            if (m_url == null)
            {
                m_url = Read();
            }
            return m_url;
        }
        set { m_url = value; }
    }

    public static string Map(string address)
    {
        Uri written;
        string path = Uri.TryCreate(address, UriKind.Absolute, out written) ? written.PathAndQuery : "/";
        return Url.TrimEnd('/') + path;
    }

    private static string Read()
    {
        string url = Environment.GetEnvironmentVariable(ENV_NAME);
        if (string.IsNullOrEmpty(url))
        {
            url = "http://127.0.0.1:" + DEFAULT_PORT + "/";
        }
        return url;
    }
}
