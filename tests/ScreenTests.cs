using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Launch;
using STATE = StateMachine.STATE;

public class ScreenTests
{
    [Fact]
    public void LaunchShowsTheIntroAndCountsLaunchesInData()
    {
        File.WriteAllText("data.json", "{\"currentLevel\":4}");
        typeof(Data).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Game();
        AssertShown(STATE.INIT);
        Assert.Equal(RenderMode.ScreenSpaceCamera, Screen<StateInit>().GetComponent<Canvas>().renderMode);
        Assert.Equal(5, (int)JObject.Parse(File.ReadAllText("data.json"))["currentLevel"]);
        Assert.Equal(Vector3.zero, Find("Logo").transform.localScale);
        Assert.Equal(25f, Find("Donut").transform.position.y, 2);
        Host.Run(5.1f);
        Assert.Equal(Vector3.one, Find("Logo").transform.localScale);
        Assert.Equal(0f, Find("Donut").transform.position.y, 3);
        Assert.Equal(0f, Find("Donut").transform.eulerAngles.z, 2);
        Show(STATE.TITLE);
        Assert.Equal(RenderMode.ScreenSpaceCamera, Screen<StateTitle>().GetComponent<Canvas>().renderMode);
    }
}
