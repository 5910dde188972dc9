/*
 * Exercises the claw-machine scene: the gold display, moving the claw with held direction buttons
 * within bounds, a paid claw run, winning a prize car into the saved list, orbiting the camera
 * with remapped buttons, and a spring-jointed claw that SpringClaw assembles outside any scene.
 * Claw stores playerGold before loading PrizeClawScene, so the screen and the run cost read that
 * amount. Positions are compared as Vector3 strings with two decimals. Btns lists the button types
 * in OptionBtns order, and Claws counts matching entries in the show output for the claw object.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrizeClawTests
{
    static Play Claw(int gold)
    {
        Play play = new Play();
        PlayerPrefs.SetInt("playerGold", gold);
        play.Do("scene PrizeClawScene", "wait 0.02");
        return play;
    }

    static string At(Play play)
    {
        return play["wawaji/Cylinder"].transform.localPosition.ToString();
    }

    static string Btns(Play play)
    {
        return string.Join(",", play.Get<WawajiCtrl>("wawaji").OptionBtns.ConvertAll(b => b.mCtrlBtnType));
    }

    static int Claws(Play play, string anim)
    {
        // The parts from Split, minus one, give how many times anim appears in the printed state.
        return play.Do("show wawaji/Cylinder/Claws").Split(anim).Length - 1;
    }

    static GameObject Add(GameObject parent, string name, params System.Type[] types)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        foreach (System.Type t in types)
        {
            go.AddComponent(t);
        }
        return go;
    }

    /// <summary>
    /// Builds the object names that PrizeClawCtrl is driven through: a clamp with a SpringJoint and
    /// a hook carrying Clamp and a collider, a doll tagged childs under childs, a ChildRoot, and an
    /// optionCanvas with a back button and five buttons under btn_root.
    /// </summary>
    static Play SpringClaw()
    {
        Play play = new Play();
        GameObject claw = Add(null, "prizeClaw", typeof(PrizeClawCtrl));
        Add(Add(claw, "clamp", typeof(SpringJoint)), "hook", typeof(Clamp), typeof(BoxCollider));
        Add(Add(claw, "childs"), "doll", typeof(Rigidbody), typeof(BoxCollider)).tag = "childs";
        Add(null, "ChildRoot");
        GameObject canvas = Add(null, "optionCanvas");
        Add(canvas, "back_btn", typeof(Button));
        GameObject root = Add(canvas, "btn_root");
        foreach (string n in new[] { "press_btn", "right_btn", "left_btn", "up_btn", "down_btn" })
        {
            Add(root, n, typeof(Button));
        }
        play.Do("wait 0.02");
        return play;
    }

    [Fact]
    public void ScreenShowsGoldAndBackLoadsGameStart()
    {
        Play play = Claw(1234);
        Assert.Equal("1234", play.Get<Text>("glod_text").text);
        Assert.Contains("scene GameStart", play.Do("click back_btn"));
    }

    [Fact]
    public void HeldButtonsMoveClaw()
    {
        Play play = Claw(0);
        // The claw moves 0.5 units a second, and right lowers x. From the start (0.25, -0.12), 0.2
        // s right gives x 0.15 and 0.4 s up gives y 0.08. Then 0.1 s each of left and down add
        // 0.05 to x and take 0.05 from y.
        play.Do("press right_btn", "wait 0.2", "release", "press up_btn", "wait 0.4", "release", "wait 0.2");
        Assert.Equal("(0.15, 0.08, 2.24)", At(play));
        play.Do("press left_btn", "wait 0.1", "release", "press down_btn", "wait 0.1", "release");
        Assert.Equal("(0.20, 0.03, 2.24)", At(play));
    }

    [Fact]
    public void ClawRunTakesGoldLowersClosesRaisesAndReturns()
    {
        Play play = Claw(1500);
        play.Do("press right_btn", "wait 0.2", "release", "press up_btn", "wait 0.2", "release");
        // A run costs 1000, so 1500 leaves 500 on screen and in PlayerPrefs, and the gold icon is
        // scaled above 1.
        Assert.Contains("sound wawaji", play.Do("click press_btn"));
        Assert.Equal(500, PlayerPrefs.GetInt("playerGold"));
        Assert.Equal("500", play.Get<Text>("glod_text").text);
        Assert.True(play["glod_img"].transform.localScale.x > 1);
        GameObject mask = play["optionCanvas/mask_img"];
        // Timeline: within 0.9 s the claw drops to z 1.78 with all three claw entries at speed 1
        // and playing. It holds for 1 s and rises to z 2.23 within another 0.9 s at speed -1. It
        // then returns across x and y to (0.25, -0.12), and the mask stays up until the return
        // ends.
        play.Do("wait 0.9");
        Assert.Equal("(0.15, -0.02, 1.78)", At(play));
        Assert.Equal(3, Claws(play, "ClawSpeed:1,playClaw:True"));
        play.Do("wait 1");
        Assert.Equal("(0.15, -0.02, 1.78)", At(play));
        play.Do("wait 0.9");
        Assert.Equal("(0.15, -0.02, 2.23)", At(play));
        Assert.Equal(3, Claws(play, "ClawSpeed:-1,playClaw:True"));
        play.Do("wait 0.1");
        Assert.Equal("(0.20, -0.02, 2.24)", At(play));
        Assert.Equal(3, Claws(play, "ClawSpeed:1,playClaw:False"));
        play.Do("wait 0.2");
        Assert.Equal("(0.25, -0.08, 2.24)", At(play));
        Assert.True(mask.activeSelf);
        play.Do("wait 0.1");
        Assert.Equal("(0.25, -0.12, 2.24)", At(play));
        Assert.False(mask.activeSelf);
    }

    [Fact]
    public void PrizeCarWinsAndPanelCloses()
    {
        Play play = Claw(0);
        GameObject car = play["红色跑车"];
        Assert.Contains("sound UiCamera", play.Do("trigger 红色跑车 getAwardTrigger"));
        // A new prize is appended to the '-'-joined list and its object hidden. The award panel
        // shows its sprite and name, and clicking the mask closes the panel.
        Assert.Equal("棕色SUV-红色跑车", PlayerPrefs.GetString("playerCar"));
        Assert.False(car.activeSelf);
        GameObject panel = play["awardPanel"];
        Assert.Equal("红色跑车", play.Get<Image>("car_img").sprite.name);
        Assert.Equal("红色跑车", play.Get<Text>("car_name_text").text);
        play.Do("click awardPanel/mask_img");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void DragOrbitsCameraAndRemapsButtons()
    {
        Play play = Claw(0);
        Transform cam = play["Main Camera"].transform;
        play.Do("press", "move 20", "wait 0.02", "release");
        // The camera orbits at height 1 and radius 2 around the origin. At 40° it sits at x = -2
        // sin 40 ≈ -1.29 and z = -2 cos 40 ≈ -1.53, and at 280° at (1.97, -0.35). The button
        // mapping follows the angle: right,left,up,down at 0°, down,up,right,left at 40° and
        // up,down,left,right at 280°.
        Assert.Equal("(-1.29, 1.00, -1.53) (0.00, 40.00, 0.00)", cam.localPosition + " " + cam.localEulerAngles);
        Assert.Equal("down,up,right,left", Btns(play));
        play.Do("platform Android", "touch -400");
        Assert.Equal("(1.97, 1.00, -0.35) (0.00, 280.00, 0.00)", cam.localPosition + " " + cam.localEulerAngles);
        Assert.Equal("up,down,left,right", Btns(play));
    }

    [Fact]
    public void SpringClawFallsHoldsDollAndRises()
    {
        Play play = SpringClaw();
        SpringJoint spring = play.Get<SpringJoint>("clamp");
        GameObject doll = play["doll"];
        // Timeline: the collision after 1 s leaves the spring at 29.6 and the doll still under
        // childs. 1.48 s later the spring is 0, and after another 0.5 s the doll is parked at
        // ChildRoot's origin with gravity and its collider off and Y movement and Y/Z rotation
        // frozen.
        play.Do("click press_btn", "wait 1", "collide hook doll");
        Assert.Equal(29.6f, spring.spring, 3);
        Assert.Equal("childs", doll.transform.parent.name);
        play.Do("wait 1.48");
        Assert.Equal(0f, spring.spring, 3);
        play.Do("wait 0.5");
        Assert.Equal("ChildRoot", doll.transform.parent.name);
        Assert.Equal(Vector3.zero, doll.transform.localPosition);
        Assert.False(doll.GetComponent<Rigidbody>().useGravity);
        Assert.False(doll.GetComponent<BoxCollider>().enabled);
        Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, doll.GetComponent<Rigidbody>().constraints);
        play.Do("wait 4.6");
        Assert.True(spring.spring >= 50f);
        GameObject doll2 = Add(play["childs"], "doll2", typeof(Rigidbody), typeof(BoxCollider));
        doll2.tag = "childs";
        // Re-seeding Random fixes the second run's random outcome; with seed 1 the second doll
        // also ends under ChildRoot.
        Random.InitState(1);
        play.Do("click press_btn", "collide hook doll2", "wait 2.6");
        Assert.Equal("ChildRoot", doll2.transform.parent.name);
        Assert.Contains("scene GameStart", play.Do("click back_btn"));
        play = SpringClaw();
        play.Get<PrizeClawCtrl>("prizeClaw").StartgameBtnClick();
        Assert.Contains("scene GameMain", play.Do("wait 0.02"));
    }

    [Fact]
    public void ClawWithTooLittleGoldShowsTipForOneSecond()
    {
        Play play = Claw(999);
        // 999 is below the 1000 cost, so there is no sound, the gold and claw stay unchanged, and
        // the tip shows for at least 0.9 s but is gone by 1 s.
        Assert.DoesNotContain("sound wawaji", play.Do("click press_btn"));
        GameObject tip = play["tip"];
        play.Do("wait 0.9");
        Assert.True(tip.activeSelf);
        Assert.Equal(999, PlayerPrefs.GetInt("playerGold"));
        Assert.Equal("(0.25, -0.12, 2.24)", At(play));
        play.Do("wait 0.1");
        Assert.False(tip.activeSelf);
    }

    [Fact]
    public void ButtonsStopAtBounds()
    {
        Play play = Claw(0);
        Transform claw = play["wawaji/Cylinder"].transform;
        play.Do("press left_btn", "wait 1", "release", "press down_btn", "wait 1", "release");
        // Holding each direction for a full second pins the claw at its bounds: x within
        // -0.174..0.248 and y within -0.12..0.274.
        Assert.Equal(new Vector3(0.248f, -0.12f, 2.24f), claw.localPosition);
        play.Do("press right_btn", "wait 1", "release", "press up_btn", "wait 1", "release");
        Assert.Equal(new Vector3(-0.174f, 0.274f, 2.24f), claw.localPosition);
    }

    [Fact]
    public void OwnedPrizeIsNotAddedTwice()
    {
        Play play = Claw(0);
        PlayerPrefs.SetString("playerCar", "棕色SUV-红色跑车");
        GameObject panel = play["optionCanvas"].transform.Find("awardPanel").gameObject;
        // A trigger other than getAwardTrigger opens no panel. An owned car is not appended again,
        // while a new one is added at the end.
        play.Do("trigger 黑色越野 白色轿车");
        Assert.False(panel.activeSelf);
        play.Do("trigger 红色跑车 getAwardTrigger");
        Assert.Equal("棕色SUV-红色跑车", PlayerPrefs.GetString("playerCar"));
        play.Do("trigger 白色轿车 getAwardTrigger");
        Assert.Equal("棕色SUV-红色跑车-白色轿车", PlayerPrefs.GetString("playerCar"));
    }

    // Only a second press during the rise lets the timer pass 5 s before the spring is back at 50.
    [Theory]
    [InlineData(18, "ChildRoot")]
    [InlineData(0, "childs")]
    public void SpringClawKeepsOrDropsDollAfterFiveSeconds(int seed, string parent)
    {
        Play play = SpringClaw();
        GameObject doll = play["doll"];
        // The seed is set after the first press and 2.54 s of holding, so it only affects what
        // follows the second press. A doll left under childs must have its gravity and collider
        // back on.
        play.Do("click press_btn", "collide hook doll", "wait 2.54");
        Random.InitState(seed);
        play.Do("click press_btn", "wait 6");
        Assert.Equal(parent, doll.transform.parent.name);
        Assert.Equal(parent == "childs", doll.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(parent == "childs", doll.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void CameraIgnoresUiPressesAndStopsAtLimits()
    {
        Play play = Claw(0);
        Transform cam = play["Main Camera"].transform;
        // A press that starts on right_btn must not turn the camera. The mouse moves must end at
        // 80° and the Android touches at 290°.
        play.Do("press right_btn", "move 20", "wait 0.02", "release", "wait 0.02");
        Assert.Equal(0f, cam.localEulerAngles.y);
        play.Do("press", "move 20", "wait 0.02", "move 20", "wait 0.02", "move 20", "wait 0.02", "move -20", "wait 0.02", "release");
        Assert.Equal(80f, cam.localEulerAngles.y, 2);
        play.Do("platform Android", "touch -300", "touch -200", "touch -100");
        Assert.Equal(290f, cam.localEulerAngles.y, 2);
    }

    [Fact]
    public void ClawRunResetsCameraAndMapping()
    {
        Play play = Claw(1000);
        Transform cam = play["Main Camera"].transform;
        // Dragging again after the press still reads 40°. After 3.2 s the camera is back at (0, 1,
        // -2) facing 0°, with the default mapping right,left,up,down.
        play.Do("press", "move 20", "wait 0.02", "release", "click press_btn", "press", "move 20", "wait 0.02", "release");
        Assert.Equal("down,up,right,left", Btns(play));
        Assert.Equal(40f, cam.localEulerAngles.y, 2);
        play.Do("wait 3.2");
        Assert.Equal("(0.00, 1.00, -2.00) (0.00, 0.00, 0.00)", cam.localPosition + " " + cam.localEulerAngles);
        Assert.Equal("right,left,up,down", Btns(play));
    }
}
