using UnityEngine;

namespace LogSystem
{
    //日志输出
    public class Logger
    {
        private static bool m_enableLog = true;

        public static bool EnableLog
        {
            get { return m_enableLog; }
            set { m_enableLog = value; }
        }

        public static void Log(object message)
        {
            if (m_enableLog)
            {
                Debug.Log(message);
            }
        }

        public static void LogWarning(object message)
        {
            if (m_enableLog)
            {
                Debug.LogWarning(message);
            }
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
