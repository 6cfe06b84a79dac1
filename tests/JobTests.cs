using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the start program's scene and plays it with keys, frame by frame.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        Scene.Build();
        Engine.Frames(1);
    }

    private static GameObject Find(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    [Fact]
    public void WalkEnterDriveAndReadTheSpeed()
    {
        Engine.Frames(40, KeyCode.W);
        Engine.Frames(1, KeyCode.E);
        Assert.True(Find("Car").GetComponent<CarController>().IsPlayerInCar());

        Engine.Frames(50, KeyCode.UpArrow);
        float speed = Find("Car").GetComponent<CarController>().GetCurrentSpeed();
        Assert.InRange(speed, 10f, 20f);
        Assert.Equal(Mathf.RoundToInt(speed) + " km/h", Find("Speed").GetComponent<Text>().text);
    }
}
