using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Cannon helpers. The boss challenge's carriers (CarrierUtil): the one nearest to a position is taken (hidden) and
// later released (shown again). A cannon's scan zone (CannonScan): an enemy-layer cannon scans for police-layer
// targets; a target leaving the zone (found by its collider's root) is dropped from the cannon's targets.
public class CannonHelpersTests
{
    static Cannon NewCannon(string name, Vector3 at, int layer = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.position = at;
        go.layer = layer;
        return go.AddComponent<Cannon>();
    }

    [Fact]
    public void NearestCarrierIsTakenAndReleased()
    {
        EngineLoop.Reset();
        CarrierUtil carriers = new GameObject("carriers").AddComponent<CarrierUtil>();
        carriers.m_Carriers = new List<Cannon>
        {
            NewCannon("c0", Vector3.zero), NewCannon("c1", new Vector3(10f, 0f, 0f)), NewCannon("c2", new Vector3(20f, 0f, 0f)),
        };
        Transform player = new GameObject("player").transform;
        player.position = new Vector3(13f, 0f, 2f);

        Assert.Same(carriers, CarrierUtil.Ins);
        Assert.Same(carriers.m_Carriers[1].transform, carriers.FindNearestCannon(player));
        Assert.False(carriers.m_Carriers[1].gameObject.activeSelf);
        Assert.True(carriers.m_Carriers[2].gameObject.activeSelf);
        carriers.ReleaseCannon();
        Assert.True(carriers.m_Carriers[1].gameObject.activeSelf);
    }

    [Fact]
    public void TargetLeavingTheScanIsDropped()
    {
        EngineLoop.Reset();
        Cannon cannon = NewCannon("cannon", Vector3.zero, Layers.Enemy);
        GameObject zone = new GameObject("scan");
        zone.SetActive(false);
        CannonScan scan = zone.AddComponent<CannonScan>();
        scan.m_CannonObj = cannon.gameObject;
        zone.SetActive(true);
        Transform first = new GameObject("police1").transform;
        Transform second = new GameObject("police2").transform;
        GameObject body = Scenes.Child(first.gameObject, "body");
        Collider hit = body.AddComponent<BoxCollider>();
        ColliderCache.Instance.Add(body, first.gameObject);
        cannon.m_AllTargets = new List<Transform> { first, second };
        EngineLoop.Step();

        Assert.Equal(Layers.Police, scan.m_CannonTargetType);
        scan.OnTriggerExit(hit);
        Assert.Equal(new[] { second }, cannon.m_AllTargets.ToArray());
    }
}
