/*
 * Runs the start flow from Launch: the logo fade, the start panel, gold and diamonds on GameStart,
 * the car list built from the saved car string, car selection, the scene buttons, the carousel and
 * center-view scrollers, and EventTriggerListener on its own. Start saves a '-'-joined owned-car
 * string to PlayerPrefs before loading GameStart and then runs more commands, so the list is built
 * from that string. Selection cases reset GameSceneManager's SelectCar first, so a value left by
 * another case cannot decide their result.
 */
using Bravanix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GameStartTests
{
    static Play Start(string cars, params string[] lines)
    {
        Play play = new Play();
        PlayerPrefs.SetString("playerCar", cars);
        play.Do("scene GameStart");
        play.Do(lines);
        return play;
    }

    [Fact]
    public void FirstRunSavesDefaultCar()
    {
        // A fresh Play starts at Launch, which must store the default car under playerCar, as
        // printed by the prefs command.
        Assert.Contains("playerCar=棕色SUV", new Play().Do("prefs"));
    }

    [Fact]
    public void LogoFadesInThenShowsStartPanel()
    {
        Play play = new Play("wait 0.02");
        Image bg = play.Get<Image>("bg_img");
        GameObject sign = play["WorkRoomSign"], panel = play["Canvas"].transform.Find("StartGamePanel").gameObject;
        // Alpha starts near 0, is just under 1 at 2.9 s (0.02 + 2.88), and reaches exactly 1 by
        // 3.1 s. At that point the sign is hidden and StartGamePanel is shown.
        Assert.InRange(bg.color.a, 0f, 0.05f);
        play.Do("wait 2.88");
        Assert.InRange(bg.color.a, 0.9f, 0.9999f);
        Assert.True(sign.activeSelf && !panel.activeSelf);
        play.Do("wait 0.2");
        Assert.Equal(1f, bg.color.a);
        Assert.True(!sign.activeSelf && panel.activeSelf);
    }

    [Fact]
    public void StartButtonLoadsGameStart()
    {
        Assert.Contains("scene GameStart", new Play("wait 3.1").Do("click startGame_btn"));
    }

    [Fact]
    public void PanelShowsSavedGoldAndDiamonds()
    {
        Play play = new Play();
        // The saved amounts accumulate and are shown on load: 100 + 23 = 123 gold and 3 + 4 = 7
        // diamonds.
        PlayerInfoManager.GetInstance().AddPlayerGold(100);
        PlayerInfoManager.GetInstance().AddPlayerGold(23);
        PlayerInfoManager.GetInstance().AddPlayerDiamond(3);
        PlayerInfoManager.GetInstance().AddPlayerDiamond(4);
        play.Do("scene GameStart");
        Assert.Equal("123", play.Get<Text>("gold_text").text);
        Assert.Equal("7", play.Get<Text>("diamond_text").text);
    }

    [Fact]
    public void CarListShowsEachCarLockedUnlessOwned()
    {
        // Grid holds five children, and items 1..4 must show Scenes.Cars[0..3] in order. With two
        // cars owned, only odd i is locked, so the expectation requires the two owned names to sit
        // at Cars[0] and Cars[2].
        Transform grid = Start("白色轿车-棕色SUV")["Grid"].transform;
        Assert.Equal(5, grid.childCount);
        for (int i = 0; i < 4; i++)
        {
            Transform item = grid.GetChild(i + 1);
            Assert.True(item.gameObject.activeSelf);
            Assert.Equal(Scenes.Cars[i], item.Find("car_img").GetComponent<Image>().sprite.name);
            Assert.Equal(Scenes.Cars[i], item.Find("name_bg_img/name_text").GetComponent<Text>().text);
            Assert.Equal(i % 2 == 1, item.Find("lock").gameObject.activeSelf);
        }
    }

    [Fact]
    public void ClickOnUnlockedCarSelectsIt()
    {
        GameSceneManager.GetInstance().SelectCar = null;
        // With 红色跑车 owned, clicking the clone at [1] must select it. LockedCarIgnoresClick clicks
        // the same clone without owning that car and expects no selection.
        Start("棕色SUV-红色跑车", "wait 0.1", "click carItem(Clone)[1]");
        Assert.Equal("红色跑车", GameSceneManager.GetInstance().SelectCar);
    }

    [Fact]
    public void ButtonsLoadGameMainAndPrizeClaw()
    {
        Play play = new Play("scene GameStart");
        // ads_img prints no scene change. GameStart is loaded again before next_btn because
        // shop_btn has already left it.
        Assert.DoesNotContain("scene", play.Do("click ads_img"));
        Assert.Contains("scene PrizeClawScene", play.Do("click shop_btn"));
        play.Do("scene GameStart");
        Assert.Contains("scene GameMain", play.Do("click next_btn"));
    }

    [Fact]
    public void ButtonClickPlaysItsSound()
    {
        string output = new Play("scene GameStart").Do("click mail_btn", "click mail_btn");
        // The parts from Split, minus one, give the number of occurrences, so two clicks must
        // print two sounds.
        Assert.Equal(2, output.Split("sound mail_btn").Length - 1);
    }

    [Fact]
    public void CarouselStepsSnapsAndScales()
    {
        Play play = new Play("scene GameStart", "wait 0.1");
        Transform content = play["carousel_content"].transform;
        // Content starts at 200 with item_1 enlarged to 1.3, and each step moves it by 200.
        // btn_right goes to 0, then a 150-unit drag left snaps on to -200 rather than stopping at
        // -150, and item_3 takes over the 1.3 scale.
        Assert.Equal(200f, content.localPosition.x);
        Assert.Equal(1.3f, play["item_1"].transform.localScale.x, 3);
        Assert.Equal(1f, play["item_3"].transform.localScale.x, 3);
        play.Do("click btn_right", "wait 0.4");
        Assert.Equal(0f, content.localPosition.x, 3);
        play.Do("drag item_2 -150", "wait 0.4");
        Assert.Equal(-200f, content.localPosition.x, 3);
        Assert.Equal(1.3f, play["item_3"].transform.localScale.x, 3);
        Assert.Equal(1f, play["item_2"].transform.localScale.x, 3);
    }

    [Fact]
    public void CenterViewInitsAndCentresClickedItem()
    {
        Play play = new Play("scene GameStart");
        // The page index is set before any time passes, and page 1 puts content at 100. The
        // positions fit a pitch of 200 per item (index k centred at 300 - 200k), so the fourth
        // clone centres at -300. Only a click on the already centred item prints the selection.
        play.Get<CenterViewPanel>("select_view").initPageIndex = 1;
        Transform content = play["select_content"].transform;
        play.Do("wait 0.1");
        Assert.Equal(100f, content.localPosition.x, 3);
        Assert.DoesNotContain("Center View", play.Do("click carItem(Clone)[3]"));
        Assert.Equal(-300f, content.localPosition.x, 3);
        Assert.Contains("Center View 选择了：carItem(Clone)", play.Do("click carItem(Clone)[3]"));
    }

    [Fact]
    public void EventTriggerListenerRelaysToAllSubscribers()
    {
        new Play();
        GameObject go = new GameObject("target");
        // Get must hand back the same listener for one object. The click before any subscriber
        // must not throw. Each handler adds its letter only when passed this object and event, and
        // both OnClick subscribers run in subscription order, giving "cCdnxu".
        EventTriggerListener l = EventTriggerListener.Get(go);
        Assert.Same(l, EventTriggerListener.Get(go));
        PointerEventData e = new PointerEventData(EventSystem.current);
        l.OnPointerClick(e);
        string log = "";
        EventTriggerListener.VoidDelegate R(string s) { return (g, d) => log += g == go && d == e ? s : "?"; }
        l.OnClick += R("c");
        EventTriggerListener.Get(go).OnClick += R("C");
        l.OnDown += R("d");
        l.OnEnter += R("n");
        l.OnExit += R("x");
        l.OnUp += R("u");
        l.OnPointerClick(e);
        l.OnPointerDown(e);
        l.OnPointerEnter(e);
        l.OnPointerExit(e);
        l.OnPointerUp(e);
        Assert.Equal("cCdnxu", log);
    }

    [Fact]
    public void InitGameKeepsSavedCarList()
    {
        Play play = new Play();
        // Launch must keep an existing car list rather than overwrite it with the default.
        PlayerPrefs.SetString("playerCar", "红色跑车");
        play.Do("scene Launch");
        Assert.Equal("红色跑车", PlayerPrefs.GetString("playerCar"));
    }

    [Fact]
    public void LockedCarIgnoresClick()
    {
        GameSceneManager.GetInstance().SelectCar = null;
        Start("棕色SUV", "wait 0.1", "click carItem(Clone)[1]");
        Assert.Null(GameSceneManager.GetInstance().SelectCar);
    }

    [Fact]
    public void CarouselButtonsStayWithinItems()
    {
        // btn_left at the first position leaves content at 200, and the third btn_right cannot go
        // past -200, so the carousel spans three positions 200 apart.
        Play play = new Play("scene GameStart", "wait 0.1", "click btn_left", "wait 0.4");
        Transform content = play["carousel_content"].transform;
        Assert.Equal(200f, content.localPosition.x, 3);
        play.Do("click btn_right", "wait 0.4", "click btn_right", "wait 0.4", "click btn_right", "wait 0.4");
        Assert.Equal(-200f, content.localPosition.x, 3);
    }

    [Fact]
    public void SecondEnableReusesCarItemsAndHidesExtras()
    {
        // The panel is re-enabled after 红色跑车 becomes owned and one car's sprite is removed from
        // Resources. Grid must keep its five children and reuse the same item objects. The item at
        // index 2 is unlocked, index 3 stays active and index 4 is hidden.
        Play play = Start("棕色SUV");
        Transform grid = play["Grid"].transform;
        Transform first = grid.GetChild(1);
        Resources.sAssets.RemoveAll(a => a.Key == "UI/Car/黑色越野");
        PlayerPrefs.SetString("playerCar", "棕色SUV-红色跑车");
        GameObject panel = play["SelectCarPanel"];
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal(5, grid.childCount);
        Assert.Same(first, grid.GetChild(1));
        Assert.False(grid.GetChild(2).Find("lock").gameObject.activeSelf);
        Assert.True(grid.GetChild(3).gameObject.activeSelf);
        Assert.False(grid.GetChild(4).gameObject.activeSelf);
    }

    [Fact]
    public void CenterViewWithoutClickToCenterSelectsOnlyCentred()
    {
        // With clickToCenter off on every item, clicking an off-centre clone neither recentres nor
        // selects, while clicking the already centred first clone selects it.
        Play play = new Play("scene GameStart", "wait 0.1");
        foreach (CenterViewItem item in play["Grid"].GetComponentsInChildren<CenterViewItem>())
            item.clickToCenter = false;
        Assert.DoesNotContain("Center View", play.Do("click carItem(Clone)[2]"));
        Assert.Same(play["carItem(Clone)[0]"], play.Get<CenterView>("select_view").CenterItem);
        Assert.Contains("Center View 选择了：carItem(Clone)", play.Do("click carItem(Clone)[0]"));
    }
}
