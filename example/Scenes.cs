// The scenes and assets a Unity build of the game would hold, made in code: the objects named as
// the scripts look them up, carrying the project's components. Art and sound are blank
// placeholders: meshes with only a size, materials with only a colour, sprites with only a name.
using System;
using System.Linq;
using Bravanix;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] Cars = { "棕色SUV", "红色跑车", "白色轿车", "黑色越野" };

    public static void Register()
    {
        Engine.RegisterScene("Launch", () => Build("Launch", Launch));
        Engine.RegisterScene("GameStart", () => Build("GameStart", GameStart));
        Engine.RegisterScene("GameMain", () => Build("GameMain", GameMain));
        Engine.RegisterScene("PrizeClawScene", () => Build("PrizeClawScene", PrizeClawScene));
        RegisterAssets();
    }

    static void Build(string name, Action build)
    {
        Console.WriteLine("scene " + name);
        build();
    }

    // A new object under parent (a root when null) with these components.
    static GameObject Add(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static GameObject AddButton(GameObject parent, string name)
    {
        return Add(parent, name, typeof(Image), typeof(Button), typeof(AudioSource), typeof(ButtonClickAudio));
    }

    static GameObject AddText(GameObject parent, string name)
    {
        return Add(parent, name, typeof(Text));
    }

    static void Launch()
    {
        Add(null, "InitGame", typeof(InitGame));
        GameObject canvas = Add(null, "Canvas");
        Add(Add(canvas, "WorkRoomSign", typeof(WorkRoomSignUICtrl)), "bg_img", typeof(Image));
        GameObject start = Add(canvas, "StartGamePanel", typeof(StartGamePanel));
        AddButton(Add(start, "root"), "startGame_btn");
        start.SetActive(false);
    }

    static void GameStart()
    {
        GameObject root = Add(Add(Add(null, "Canvas"), "SelectCarPanel", typeof(SelectCarPanel)), "root");
        GameObject up = Add(root, "up_root");
        AddText(up, "gold_text");
        AddText(up, "diamond_text");
        AddButton(up, "mail_btn");
        AddButton(up, "ads_img");
        AddText(up, "select_tip_text");
        AddButton(up, "setting_btn");

        // The car list: a CenterView whose entries are the copies of carItem.
        GameObject middle = Add(root, "selectCar_root");
        GameObject view = Add(middle, "select_view", typeof(ScrollRect), typeof(CenterView), typeof(CenterViewPanel));
        GameObject content = Add(view, "select_content");
        view.GetComponent<ScrollRect>().content = (RectTransform)content.transform;
        view.GetComponent<CenterView>().onSelect.AddListener(view.GetComponent<CenterViewPanel>().OnSelectItem);
        GameObject item = AddButton(Add(content, "Grid", typeof(HorizontalLayoutGroup)), "carItem");
        item.AddComponent<CenterViewItem>();
        ((RectTransform)item.transform).sizeDelta = new Vector2(200, 200);
        Add(item, "car_img", typeof(Image));
        AddText(Add(item, "name_bg_img", typeof(Image)), "name_text");
        Add(item, "lock", typeof(Image));
        item.SetActive(false);

        // The carousel: three items 200 wide between a padding entry at each end.
        GameObject carousel = Add(middle, "carousel", typeof(ScrollRect), typeof(ScrollMoveCenter));
        Add(carousel, "centerPoint");
        GameObject strip = Add(carousel, "carousel_content", typeof(HorizontalLayoutGroup));
        for (int i = 0; i < 5; i++)
            ((RectTransform)Add(strip, i == 0 || i == 4 ? "padding" : "item_" + i, typeof(Image)).transform).sizeDelta = new Vector2(200, 200);
        carousel.GetComponent<ScrollRect>().content = (RectTransform)strip.transform;
        carousel.GetComponent<ScrollMoveCenter>().btn_left = AddButton(carousel, "btn_left").GetComponent<Button>();
        carousel.GetComponent<ScrollMoveCenter>().btn_right = AddButton(carousel, "btn_right").GetComponent<Button>();

        GameObject down = Add(root, "down_root");
        AddButton(down, "more_btn");
        AddButton(down, "shop_btn");
        AddButton(down, "next_btn");
    }

    static void GameMain()
    {
        GameObject camera = Add(null, "Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(-4, 3, 0);
        Add(null, "Map", typeof(Maps), typeof(AudioSource));
        Add(null, "SceneManager", typeof(AudioSource));
        Add(null, "GameMainInit", typeof(GameMainInit));
        GameObject canvas = Add(null, "Canvas");

        GameObject menu = Add(canvas, "GameMenuPanel", typeof(GameMenuPanel));
        AddButton(menu, "puseBtn");
        AddButton(Add(menu, "pusePanel"), "pusePanel_puseBtn").transform.parent.gameObject.SetActive(false);
        AddText(menu, "gold_text");
        AddText(menu, "sendPointCount_text");
        Add(menu, "box_img", typeof(Image));

        GameObject over = Add(canvas, "GameOverPanel", typeof(GameOverPanel), typeof(AudioSource));
        GameObject overRoot = Add(over, "root");
        AddText(overRoot, "tip_text");
        AddButton(overRoot, "reBegin_btn");
        AddButton(overRoot, "back_btn");
        AddText(overRoot, "boxCount_text");
        AddText(overRoot, "gold_text");
        AddText(Add(overRoot, "tipBg_img", typeof(Image)), "tip_text");
        over.SetActive(false);

        AddButton(Add(canvas, "GameStartTip", typeof(GameStartTip)), "tip_text").AddComponent<Text>();
    }

    static void PrizeClawScene()
    {
        GameObject camera = Add(null, "Main Camera", typeof(Camera), typeof(WawajiCamera));
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 1, -2);
        Add(null, "UiCamera", typeof(AudioSource));

        GameObject wawaji = Add(null, "wawaji", typeof(WawajiCtrl), typeof(AudioSource));
        GameObject claw = Add(wawaji, "Cylinder");
        claw.transform.localPosition = new Vector3(0.248f, -0.12f, 2.24f);
        GameObject claws = Add(claw, "Claws");
        for (int i = 1; i <= 3; i++) Add(claws, "claw_" + i, typeof(Animator));
        foreach (string car in Cars.Skip(1))
            Add(wawaji, car, typeof(WawajiCar), typeof(BoxCollider)).GetComponent<WawajiCar>().CarName = car;
        Add(wawaji, "getAwardTrigger", typeof(BoxCollider));

        GameObject canvas = Add(null, "optionCanvas");
        AddButton(canvas, "back_btn");
        GameObject buttons = Add(canvas, "btn_root");
        foreach (string name in new[] { "press_btn", "right_btn", "left_btn", "up_btn", "down_btn" })
            AddButton(buttons, name);
        Add(canvas, "mask_img", typeof(Image)).SetActive(false);
        AddText(canvas, "glod_text");
        Add(canvas, "glod_img", typeof(Image));
        AddText(canvas, "tip").SetActive(false);
        GameObject award = Add(canvas, "awardPanel", typeof(WawajiAwardPanel));
        GameObject panel = Add(Add(award, "root"), "bg_img", typeof(Image));
        Add(panel, "car_img", typeof(Image));
        AddText(panel, "car_name_text");
        AddButton(award, "mask_img");
        award.SetActive(false);
    }

    static void RegisterAssets()
    {
        // Roads lie along x; on crossroads the points are turned so that their +x crosses the road.
        string[] roads = { "Road short", "Road  centre", "Road long", "Crossroads 2", "Crossroads 3" };
        float[] widths = { 10, 20, 30, 15, 15 };
        for (int i = 0; i < roads.Length; i++)
        {
            GameObject road = new GameObject(roads[i]);
            road.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(widths[i], 0.1f, 10)) };
            GameObject point = Add(road, "sendPoint", typeof(MeshRenderer), typeof(BoxCollider));
            point.GetComponent<MeshRenderer>().sharedMaterial = new Material();
            point.transform.localPosition = new Vector3(0, 0.5f, 0);
            point.SetActive(false);
            for (int n = 1; i >= 3 && n <= 3; n++)
            {
                GameObject left = Add(road, "left_point_" + n), right = Add(road, "right_point_" + n);
                left.transform.localPosition = new Vector3(n * 4 - 8, 0, 8);
                left.transform.localEulerAngles = new Vector3(0, 90, 0);
                right.transform.localPosition = new Vector3(n * 4 - 8, 0, -8);
                right.transform.localEulerAngles = new Vector3(0, -90, 0);
            }
            Engine.RegisterAsset("Prefab/Map/Roads/" + roads[i], road);
        }
        foreach (string name in new[] { "计程车", "215公交车", "303公交车", "414公交车", "救护车" })
        {
            GameObject car = new GameObject(name) { tag = "BarrierRun" };
            car.AddComponent<BoxCollider>();
            Engine.RegisterAsset("Prefab/Car/BarierCar/" + name, car);
        }
        foreach (string name in Cars)
        {
            GameObject car = new GameObject(name) { tag = "Player" };
            car.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            car.AddComponent<BoxCollider>();
            Engine.RegisterAsset("Prefab/Car/PlayerCar/" + name, car);
            Engine.RegisterAsset("UI/Car/" + name, new Sprite { name = name });
        }
    }
}
