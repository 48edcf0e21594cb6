using System;
using System.Threading;
using UnityEngine;
using Xunit;

// The network clock (GetNetTime with NetTimeManager): asked for the time, it reads the time server's Unix seconds,
// keeps them as Beijing time (1970-01-01 08:00 + seconds) and reports success; with no server it reports failure.
public class NetTimeTests
{
    [Fact]
    public void ServerSecondsBecomeTheNetTimeAndNoServerFails()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            new GameObject("NetTime").AddComponent<GetNetTime>();
            var results = new System.Collections.Generic.List<bool>();
            vp_GlobalEvent<bool>.Register(EventName.GETNETTIMERESULT, ok => results.Add(ok));
            NetTimeManager.Instance.m_netTime = DateTime.MinValue;

            vp_GlobalEvent<bool>.Send(EventName.GETNETTIME, true);
            for (int i = 0; i < 300 && results.Count == 0; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal(new[] { true }, results);
            Assert.InRange(NetTimeManager.Instance.m_netTime, DateTime.UtcNow.AddHours(8).AddMinutes(-1), DateTime.UtcNow.AddHours(8).AddMinutes(1));

            GameServer.Stop();
            results.Clear();
            vp_GlobalEvent<bool>.Send(EventName.GETNETTIME, false);
            for (int i = 0; i < 300 && results.Count == 0; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal(new[] { false }, results);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
