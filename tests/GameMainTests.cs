/*
 * Drives the GameMain scene through Play's host commands and checks the spawned car, the road laid
 * piece by piece and its extension, driving with the mouse, sendPoint pickups, crashes, pausing
 * and the start tip. Most cases go through Start, which writes the car choice into the
 * GameSceneManager singleton before the scene command so that the scene sees it on load. The last
 * four cases build GameObjects by hand and use a bare Play only to advance time for Barrier,
 * MapReptScrollCtrl and PlayerCtrl.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameMainTests
{
    /// <summary>
    /// Passing null clears any choice left by an earlier case, and SpawnsDefaultCar expects 棕色SUV
    /// in that case.
    /// </summary>
    static Play Start(string car = null)
    {
        GameSceneManager.GetInstance().SelectCar = car;
        return new Play("scene GameMain", "wait 0.02");
    }

    /// <summary>
    /// This is the x extent of the mesh bounds without the transform's scale. The road checks add
    /// half of each neighbour's width to find where the next centre should be.
    /// </summary>
    static float Width(Transform t)
    {
        return t.GetComponent<MeshFilter>().mesh.bounds.size.x;
    }

    /// <summary>
    /// Indexing throws if the map holds no Barrier; otherwise this is the first one in hierarchy
    /// order.
    /// </summary>
    static string BarrierCar(Play play)
    {
        return play["Map"].GetComponentsInChildren<Barrier>()[0].name;
    }

    static Transform Child(Transform parent, string name)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent, false);
        return t;
    }

    /// <summary>
    /// The start point is given both as the local position and to InitBarrier.
    /// BarrierMovesAndReturns expects the Size of 2 to come back as the local scale.
    /// </summary>
    static Transform NewBarrier(BarrierDir dir, float speed, Vector3 start)
    {
        GameObject go = new GameObject("barrier");
        go.transform.localPosition = start;
        go.transform.localEulerAngles = new Vector3(0, 0, 90);
        go.AddComponent<Barrier>().InitBarrier(new BarrierData { Dir = dir, Speed = speed, Size = Vector3.one * 2 }, start);
        return go.transform;
    }

    [Fact]
    public void SpawnsDefaultCar()
    {
        Play play = Start();
        Transform car = play["棕色SUV"].transform;
        Assert.NotNull(car.GetComponent<PlayerCtrl>());
        Assert.True(car.localScale == Vector3.one * 0.2f);
        // Comparing against the eulerAngles of Quaternion.Euler(-90, 0, 90), rather than the raw
        // vector, lets -90 match however Unity normalises it, such as 270.
        Assert.True(car.localEulerAngles == Quaternion.Euler(-90, 0, 90).eulerAngles);
        Assert.True(car.position == new Vector3(0, 0.01f, 0));
    }

    [Fact]
    public void Spawn_UsesChosenCar()
    {
        Play play = Start("红色跑车");
        Assert.NotNull(play.Get<PlayerCtrl>("红色跑车"));
        Assert.DoesNotContain("棕色SUV", play.Do("show"));
    }

    [Fact]
    public void LaysRoadEndToEnd()
    {
        Play play = Start();
        Transform map = play["Map"].transform;
        Assert.Equal(11, map.childCount);
        Assert.Equal("Road short(Clone)", map.GetChild(0).name);
        for (int i = 1; i < 11; i++)
        {
            Transform a = map.GetChild(i - 1), b = map.GetChild(i);
            // Neighbours overlap by 0.05. For pieces 2 and 4 wide, b's centre must lie at a.x -
            // 0.05 + 3, checked to three decimals.
            Assert.Equal(a.localPosition.x - 0.05f + (Width(a) + Width(b)) / 2, b.localPosition.x, 3);
            GameObject point = b.Find("sendPoint").gameObject;
            // Only long road pieces keep an active sendPoint, and an active one must not be pure
            // white, since r + g + b below 3 rules out all three channels at 1.
            Assert.Equal(b.name == "Road long(Clone)", point.activeSelf);
            Color c = point.GetComponent<MeshRenderer>().sharedMaterial.color;
            Assert.Equal(point.activeSelf, c.r + c.g + c.b < 3);
            Barrier[] cars = b.GetComponentsInChildren<Barrier>();
            Assert.Equal(b.name.StartsWith("Crossroads"), cars.Length > 0);
            Assert.All(cars, car => Assert.True(car.transform.localPosition.x > 0));
        }
    }

    [Fact]
    public void Maps_LaysTenMoreOnlyOncePastFifthPieceAndDropsTheBatchBehind()
    {
        Play play = Start();
        Transform map = play["Map"].transform, car = play["棕色SUV"].transform;
        float key = map.GetChild(5).localPosition.x;
        car.position = new Vector3(key - 0.1f, 0, 0);
        play.Do("wait 0.02");
        Assert.Equal(11, map.childCount);
        car.position = new Vector3(key, 0, 0);
        // Staying at the sixth piece's x for 0.1 s still adds only one batch of ten, taking the
        // count from 11 to 21, and the first new piece joins the old last one with the same 0.05
        // overlap.
        play.Do("wait 0.1");
        Assert.Equal(21, map.childCount);
        Transform last = map.GetChild(10), next = map.GetChild(11);
        Assert.Equal(last.localPosition.x - 0.05f + (Width(last) + Width(next)) / 2, next.localPosition.x, 3);
        // Reaching piece 15 keeps the count at 21 because ten pieces are dropped from the front,
        // so the piece that was index 11 becomes index 1.
        car.position = new Vector3(map.GetChild(15).localPosition.x, 0, 0);
        play.Do("wait 0.02");
        Assert.Equal(21, map.childCount);
        Assert.Equal(next, map.GetChild(1));
    }

    [Fact]
    public void DrivesWhileMouseHeld()
    {
        Play play = Start();
        string output = play.Do("press", "wait 1");
        Assert.Equal(2, output.Split("sound Map").Length);
        Assert.True(play.Get<AudioSource>("Map").isPlaying);
        play.Do("release", "wait 1");
        Assert.False(play.Get<AudioSource>("Map").isPlaying);
        Assert.Equal(5f, play["棕色SUV"].transform.position.x, 3);
        Assert.Equal(1f, play["Main Camera"].transform.position.x, 2);
        // The release happens while paused. After resuming, the engine sound must still be off, so
        // a release made during the pause is not lost.
        play.Do("press", "wait 0.1", "click puseBtn", "release", "wait 0.02", "click pusePanel_puseBtn", "wait 0.02");
        Assert.False(play.Get<AudioSource>("Map").isPlaying);
        Assert.Contains("quit", play.Do("key Escape"));
    }

    [Fact]
    public void PicksUpSendPoint()
    {
        Play play = Start();
        PlayerPrefs.SetInt("playerGold", 50);
        GameObject point = play["sendPoint"];
        Transform box = play["box_img"].transform;
        Vector3 start = point.transform.position;
        // Within 0.06 s the pickup prints a sound, scales the box icon and moves the point. A
        // second later the point is hidden and the icon is back at scale one.
        Assert.Contains("sound SceneManager", play.Do("trigger 棕色SUV sendPoint", "wait 0.06"));
        Assert.True(box.localScale != Vector3.one);
        Assert.True(point.transform.position != start);
        play.Do("wait 1");
        Assert.False(point.activeSelf);
        Assert.True(box.localScale == Vector3.one);
        int gold = int.Parse(play.Get<Text>("GameMenuPanel/gold_text").text);
        // The reward lies in 10..100, and Play seeds Random with 7, so the amount repeats from run
        // to run.
        Assert.InRange(gold, 10, 100);
        Assert.Equal(50 + gold, PlayerPrefs.GetInt("playerGold"));
        Assert.Equal("1", play.Get<Text>("sendPointCount_text").text);
    }

    [Fact]
    public void CrashEndsGame()
    {
        Play play = Start();
        GameObject car = play["棕色SUV"];
        Transform canvas = play["Canvas"].transform, over = canvas.Find("GameOverPanel/root");
        // Driving and one pickup first give the menu a gold value and a box count of 1, and the
        // game-over panel must copy both.
        play.Do("press", "wait 0.1", "trigger 棕色SUV sendPoint");
        string gold = play.Get<Text>("GameMenuPanel/gold_text").text;
        Assert.Contains("sound GameOverPanel", play.Do("collide 棕色SUV " + BarrierCar(play), "release", "wait 0.1"));
        Assert.False(car.activeSelf);
        Assert.False(canvas.Find("GameMenuPanel").gameObject.activeSelf);
        Assert.True(over.gameObject.activeInHierarchy);
        Assert.False(play.Get<AudioSource>("Map").isPlaying);
        Assert.Equal(gold, over.Find("gold_text").GetComponent<Text>().text);
        Assert.Equal("1", over.Find("boxCount_text").GetComponent<Text>().text);
        Assert.Equal(250f, over.Find("tipBg_img/tip_text").localPosition.x, 3);
        // Crashing again in the reloaded scene checks that the new game-over panel still leads
        // back to GameStart.
        Assert.Contains("scene GameMain", play.Do("click reBegin_btn"));
        play.Do("wait 0.02");
        play.Do("collide 棕色SUV " + BarrierCar(play));
        Assert.Contains("scene GameStart", play.Do("click back_btn"));
    }

    [Fact]
    public void PauseAndResume()
    {
        Play play = Start();
        play.Do("click puseBtn");
        GameObject panel = play["pusePanel"];
        Assert.Equal(0f, Time.timeScale);
        play.Do("click pusePanel_puseBtn");
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Pause_FreezesDrivingAndTweens()
    {
        Play play = Start();
        GameObject point = play["sendPoint"];
        Vector3 start = point.transform.position;
        // All of this runs while paused: two seconds of held mouse and the pickup trigger move
        // neither the car nor the point. Resuming lets the pickup finish, hiding the point within
        // 1.1 s.
        play.Do("click puseBtn", "press", "wait 1", "release", "trigger 棕色SUV sendPoint", "wait 2");
        Assert.Equal(0f, play["棕色SUV"].transform.position.x);
        Assert.True(point.activeSelf && point.transform.position == start);
        play.Do("click pusePanel_puseBtn", "wait 1.1");
        Assert.False(point.activeSelf);
    }

    [Fact]
    public void TipClickHidesTip()
    {
        Play play = Start();
        GameObject tip = play["GameStartTip"];
        play.Do("click tip_text");
        Assert.False(tip.activeSelf);
    }

    [Fact]
    public void BarrierMovesAndReturns()
    {
        Play play = new Play();
        Transform b = NewBarrier(BarrierDir.left, 10, new Vector3(5, 0, 0));
        play.Do("wait 0.5");
        // At speed 10 for 0.5 s the barrier moves 5 units, from x 5 to 10.
        Assert.Equal(10f, b.localPosition.x, 3);
        Assert.True(b.localScale == Vector3.one * 2);
        play.Do("wait 0.52");
        // Being back between 5 and 6 shows that it returned to its start and moved on from there.
        Assert.InRange(b.localPosition.x, 5f, 6f);
    }

    [Fact]
    public void Barrier_NewSpeedWithinOneToSpeedPlusOne()
    {
        Play play = new Play();
        Transform b = NewBarrier(BarrierDir.right, 20, Vector3.zero);
        float speed = 20, prev = 0;
        int resets = 0;
        // A sampled x of exactly 0 marks a start from the origin. The distance covered in the next
        // 0.02 s step, divided by 0.02, is the new speed and must lie between 1 and the previous
        // speed plus 1, so from 20 it is at most 21. The first sample counts toward the more than
        // three starts required.
        for (int i = 0; i < 1500; i++)
        {
            play.Do("wait 0.02");
            float x = b.localPosition.x;
            if (prev == 0)
            {
                Assert.InRange(x / 0.02f, 0.999f, speed + 1.001f);
                speed = x / 0.02f;
                resets++;
            }
            prev = x;
        }
        Assert.True(resets > 3);
    }

    [Fact]
    public void SectionsLeapfrogPlayer()
    {
        Play play = new Play();
        // The two sections sit 220 apart on z, and each has left and right children holding one
        // car rotated 90° on z. The player's z is what triggers the scroll.
        Transform player = new GameObject("player") { tag = "Player" }.transform;
        Transform root = new GameObject("maps").transform;
        Transform[] sections = { Child(root, "a"), Child(root, "b") };
        sections[1].localPosition = new Vector3(0, 0, 220);
        foreach (Transform section in sections)
        {
            foreach (string side in new[] { "left", "right" })
            {
                Child(Child(section, side), "car").localEulerAngles = new Vector3(0, 0, 90);
            }
            section.gameObject.AddComponent<Map>();
            section.gameObject.AddComponent<MapCtrl>();
        }
        root.gameObject.AddComponent<MapReptScrollCtrl>();
        play.Do("wait 0.1");
        Barrier[] cars = root.GetComponentsInChildren<Barrier>();
        Assert.Equal(4, cars.Length);
        foreach (Barrier car in cars)
        {
            Assert.True(car.transform.localScale == Vector3.one * 10);
            Assert.InRange(car.transform.localPosition.x, 0.999f, 2.001f);
        }
        // At z 219.9 nothing moves. At exactly 220 the section behind jumps forward 440, which is
        // two section lengths, and crossing 440 then moves the other section to 660.
        player.position = new Vector3(0, 0, 219.9f);
        play.Do("wait 0.02");
        Assert.Equal(0f, sections[0].localPosition.z);
        player.position = new Vector3(0, 0, 220);
        play.Do("wait 0.02");
        Assert.Equal(440f, sections[0].localPosition.z);
        Assert.Equal(220f, sections[1].localPosition.z);
        player.position = new Vector3(0, 0, 440);
        play.Do("wait 0.02");
        Assert.Equal(660f, sections[1].localPosition.z);
    }

    [Fact]
    public void InitPlayerPaintsOwnMaterialRed()
    {
        new Play();
        GameObject car = new GameObject("car");
        Material shared = new Material();
        car.AddComponent<MeshRenderer>().sharedMaterial = shared;
        car.AddComponent<PlayerCtrl>().InitPlayer(new Player());
        Material own = car.GetComponent<MeshRenderer>().sharedMaterial;
        // InitPlayer must give the car its own red material and leave the shared one white.
        Assert.NotSame(shared, own);
        Assert.Equal(Color.red, own.color);
        Assert.Equal(Color.white, shared.color);
    }
}
