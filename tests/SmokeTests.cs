using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void J3_StartLoadsGameStart()
    {
        Play play = new Play("wait 3.1");
        Assert.Contains("scene GameStart", play.Do("click startGame_btn"));
        Assert.Equal("0", play.Get<Text>("gold_text").text);
    }
}
