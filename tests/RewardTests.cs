using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RewardTests
{
    [Fact]
    public void ABusEnteringTwoStopsIsPaidTwice()
    {
        PlayerLoop.Clear();
        reward.DollarsCount = 0;
        var bus = new GameObject("Bus") { tag = "Player" };
        bus.AddComponent<Collider>();
        bus.AddComponent<Rigidbody>();
        var movements = bus.AddComponent<BusMovements>();
        movements.BusBody = new GameObject("BusBody");
        movements.BusBody.AddComponent<Renderer>();
        movements.busTextures = new[] { new Texture() };
        movements.busObjects = new GameObject("BusObjects");
        var pay = new GameObject("Reward").AddComponent<reward>();
        PlayerLoop.Frame(0.05f);
        foreach (var name in new[] { "BusStop1", "BusStop2" })
        {
            var stop = new GameObject(name) { tag = "BusStop" };
            stop.AddComponent<Collider>();
            PlayerLoop.Trigger(bus, stop);
            PlayerLoop.Frame(0.05f);
        }
        Assert.Equal(2 * pay.dollarsPerStop, reward.DollarsCount);
    }
}
