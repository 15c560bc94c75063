using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, then the rules they rest on; scenes come from the example's own builders.
public class GameTests
{
    const float Dt = 1 / 60f;

    static GameTests() => Scenes.Register();

    static void Load(string scene, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Save", 1);
        PlayerPrefs.SetInt("MentalHp", 100);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.Load(scene);
        Frames(1);
    }

    // The ship is moved aside so that random spawns never touch it.
    static void Voyage(params (string key, int value)[] prefs)
    {
        Load("InGameVoyage", prefs);
        Find("Ship").transform.position = new Vector3(100, 0);
    }

    static void Frames(int count, KeyCode? key = null)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Dt, key, i == 0);
    }

    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(go => go.name == name);
    static bool Shown(string name) => Find(name).activeInHierarchy;
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    static string RowText(string row, string field) => Engine.Objects.First(go => go.name == field && go.transform.parent == Find(row).transform).GetComponent<Text>().text;
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    static float Y(string name) => Find(name).transform.position.y;

    static void Click(string name)
    {
        Engine.Objects.First(go => go.name == name && go.activeInHierarchy).GetComponent<Button>().onClick.Invoke();
        Frames(1);
    }

    static GameObject Spawn(string prefab, Vector3 at)
    {
        GameObject clone = UnityEngine.Object.Instantiate(Find(prefab), Find("Pool").transform);
        clone.transform.position = at;
        return clone;
    }

    // Clones of the scene's prefabs placed on the ship itself.
    static void Touch(params string[] prefabs)
    {
        foreach (string prefab in prefabs) Spawn(prefab, Find("Ship").transform.position);
        Frames(2);
    }

    [Fact]
    public void LobbyPlaysItsSoundAndStartStartsTheVoyage()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Load("Lobby");
        Assert.Contains("sound soundExplosion", output.ToString());
        Click("Start");
        Assert.Equal("InGameVoyage", Engine.Scene);
    }

    [Fact]
    public void VoyageSpawnsDriftingPartsAndEnemiesAndTheBodyShopNears()
    {
        Voyage();
        Frames(150);
        var clones = Engine.Objects.Where(go => go.name.EndsWith("(Clone)") && (go.tag == "Item" || go.tag == "Enemy")).ToList();
        Assert.NotEmpty(clones);
        Assert.All(clones, go => Assert.InRange(go.transform.position.x, -2.5f, 2.5f));
        Assert.Contains(clones, go => go.transform.position.y < 6);
        Assert.InRange(Y("BodyShop"), 23.4f, 23.6f);

        clones[0].transform.position = new Vector3(0, -6.05f);
        Frames(1);
        Assert.DoesNotContain(clones[0], Engine.Objects);

        Frames(80, KeyCode.LeftArrow);
        float heading = 2 * MathF.Asin(Find("Ship").transform.rotation.z);
        GameObject item = Spawn("Oar", new Vector3(0, 5));
        Frames(1);
        Assert.Equal(0.1f * MathF.Sin(heading), item.transform.position.x, 3);
        Assert.Equal(5 - 0.1f * MathF.Cos(heading), item.transform.position.y, 3);
    }

    [Fact]
    public void SteeringTurnsWithinLimitsAndSlowsWithABrokenHandle()
    {
        Voyage();
        Frames(80, KeyCode.LeftArrow);
        Assert.InRange(Find("Ship").transform.rotation.z, 0.45f, 0.46f);

        PlayerPrefs.SetInt("Mermaid(Clone)", 1);
        Frames(1, KeyCode.D);
        float before = Find("Ship").transform.rotation.z;
        Frames(20, KeyCode.D);
        float turned = 2 * (MathF.Asin(before) - MathF.Asin(Find("Ship").transform.rotation.z)) * 180 / MathF.PI;
        Assert.InRange(turned, 9.9f, 10.1f);
    }

    [Fact]
    public void TouchingPartsCollectsThem()
    {
        Voyage();
        Touch("Oar", "Sail", "ShipHandle", "Window");
        foreach (string part in new[] { "Oar", "Sail", "ShipHandle", "Window" })
            Assert.Equal(1, Pref(part + "(Clone)"));
        Assert.Equal("1/3", TextOf("oar_Text"));
        Assert.Equal("1/3", TextOf("window_Text"));
    }

    [Fact]
    public void EnemiesDamageTheShipAndMentalHp()
    {
        Voyage();
        Touch("Shark", "Ghost", "Mermaid", "Rack1");
        Assert.True(Shown("oar_Damage") && !Shown("oar_Img"));
        Assert.True(Shown("shipHandle_Damage") && !Shown("shipHandle_Img"));
        Assert.True(Shown("window1_Damage") && Shown("mainBody_Damage") && !Shown("window2_Damage"));
        Assert.Equal(90, Pref("MentalHp"));
        Assert.Equal(0.9f, Find("mentalHp").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void KitRepairsAllDamage()
    {
        Voyage(("Shark(Clone)", 1), ("Mermaid(Clone)", 1), ("Rack1(Clone)", 1));
        Assert.True(Shown("oar_Damage"));
        Touch("Kit");
        Assert.Equal(0, Pref("Shark(Clone)") + Pref("Mermaid(Clone)") + Pref("Rack1(Clone)"));
        Assert.True(Shown("oar_Img") && !Shown("oar_Damage") && !Shown("window1_Damage"));
    }

    [Fact]
    public void SpaceBoostsWithTheOarAndRowsWithABrokenSail()
    {
        Voyage();
        GameObject item = Spawn("Oar", new Vector3(-2, 5));
        Frames(2);
        float y = item.transform.position.y;
        Frames(1, KeyCode.Space);
        Assert.True(Find("Ship").GetComponent<Animator>().GetBool("Run"));
        Frames(4);
        Assert.Equal(y - 0.1f - 4 * 0.15f, item.transform.position.y, 3);
        Frames(40);
        Assert.False(Find("Ship").GetComponent<Animator>().GetBool("Run"));
        y = item.transform.position.y;
        Frames(1);
        Assert.Equal(y - 0.1f, item.transform.position.y, 3);

        Touch("Whale");
        float shop = Y("BodyShop");
        Frames(30);
        Assert.Equal(shop, Y("BodyShop"));
        Frames(1, KeyCode.Space);
        Frames(70);
        Assert.InRange(shop - Y("BodyShop"), 0.95f, 1.05f);
    }

    [Fact]
    public void BrokenOarAndSailEndTheGame()
    {
        Voyage(("Shark(Clone)", 1));
        Touch("FlyingFish");
        Assert.True(Shown("gameOverText") && Shown("resetButton") && Shown("exitButton"));
        Assert.Equal(0, Pref("Save"));
        float z = Find("Ship").transform.rotation.z;
        Frames(10, KeyCode.LeftArrow);
        Assert.Equal(z, Find("Ship").transform.rotation.z);
        Click("resetButton");
        Assert.Equal("Lobby", Engine.Scene);
    }

    [Fact]
    public void EscapeTogglesExitAndQuittingClearsTheSave()
    {
        Voyage(("Oar(Clone)", 2));
        Frames(1, KeyCode.Escape);
        Assert.True(Shown("exitButton"));
        Frames(1, KeyCode.Escape);
        Assert.False(Shown("exitButton"));
        Frames(1, KeyCode.Escape);
        Click("exitButton");
        Assert.True(Engine.Quitted);
        Assert.Equal(0, Pref("Oar(Clone)"));

        Load("InGameBodyShop", ("Oar(Clone)", 2));
        Engine.Quit();
        Assert.Equal(0, Pref("Oar(Clone)"));
    }

    [Fact]
    public void MapShipMovesTowardTheNextStage()
    {
        Voyage();
        Frames(120);
        Vector3 at = Find("MapShip").transform.position;
        Assert.Equal(7, at.x, 3);
        Assert.Equal(-3 + 2 * (1 - Y("BodyShop") / 26), at.y, 3);
    }

    [Fact]
    public void ArrivalRaisesTheStageAndOpensTheBodyShopOrTheEnding()
    {
        foreach (var (stage, y, scene) in new[] { (1, 32f, "InGameBodyShop"), (2, 38f, "Ending") })
        {
            Voyage(("Stage", stage));
            Assert.InRange(Y("BodyShop"), y - 0.1f, y);
            Find("BodyShop").transform.position = Find("Ship").transform.position;
            Frames(1);
            Assert.Equal(Math.Min(stage + 1, 2), Pref("Stage"));
            Assert.Equal(scene, Engine.Scene);
        }
    }

    [Fact]
    public void BodyShopShowsDamageAndRepairsWithThreeParts()
    {
        Load("InGameBodyShop", ("Shark(Clone)", 1), ("Oar(Clone)", 3), ("Whale(Clone)", 1), ("Sail(Clone)", 3),
            ("Mermaid(Clone)", 1), ("ShipHandle(Clone)", 4), ("Rack1(Clone)", 1), ("Window(Clone)", 3));
        Assert.Equal("4/3", TextOf("shipHandleText"));
        Assert.True(Shown("oar_Damage") && Shown("sail_Damage") && Shown("shipHandle_Damage") && Shown("window1_Damage"));
        foreach (string repair in new[] { "OarRepair", "SailRepair", "ShipHandleRepair", "WindowRepair" }) Click(repair);
        Assert.Equal(0, Pref("Shark(Clone)") + Pref("Whale(Clone)") + Pref("Mermaid(Clone)") + Pref("Rack1(Clone)"));
        Assert.Equal(1, Pref("Oar(Clone)") + Pref("Sail(Clone)") + Pref("ShipHandle(Clone)") + Pref("Window(Clone)"));
        Assert.True(Shown("oar_Img") && Shown("sail_Img") && Shown("shipHandle_Img") && Shown("window1_Img"));
        Assert.False(Shown("oar_Damage") || Shown("sail_Damage") || Shown("shipHandle_Damage") || Shown("window1_Damage"));

        Click("Store");
        Assert.Equal("Store", Engine.Scene);
        Engine.Load("InGameBodyShop");
        Click("Voyage");
        Assert.Equal("InGameVoyage", Engine.Scene);
        Engine.Load("InGameBodyShop");
        Click("Quit");
        Assert.True(Engine.Quitted);
    }

    [Fact]
    public void StoreBuysSellsAndShowsInfo()
    {
        Load("Store", ("Sail(Clone)", 2));
        Assert.Equal("100 골드", TextOf("GoldText"));
        Assert.Equal(new[] { "30원", "40원", "20원", "10원" }, new[] { "ShopOar", "ShopSail", "ShopHandle", "ShopWindow" }.Select(row => RowText(row + "(Clone)", "itemPrice")));
        Assert.Equal("2개", RowText("PlayerSail(Clone)", "itemCount"));
        Assert.Equal("32원", RowText("PlayerSail(Clone)", "itemPrice"));

        Click("ShopOar(Clone)");
        Assert.Equal("70 골드", TextOf("GoldText"));
        Assert.Equal(1, Pref("Oar(Clone)"));
        Assert.Equal("24원", RowText("PlayerOar(Clone)", "itemPrice"));

        Click("PlayerOar(Clone)");
        Click("PlayerSail(Clone)");
        Assert.Equal(126, Pref("Gold"));
        Assert.Null(Find("PlayerOar(Clone)"));
        Assert.Equal(0, Pref("Oar(Clone)"));
        Assert.Equal("1개", RowText("PlayerSail(Clone)", "itemCount"));

        Manager<StateManager>.Instance.SetInfoText(Find("ShopOar(Clone)").GetComponent<Item>());
        Assert.Equal("돛이 없을 때 비상으로 사용가능하고 돛과 노 모두 파손되면 게임오버", TextOf("InfoText"));
        Click("Back");
        Assert.Equal("InGameBodyShop", Engine.Scene);
        Click("Store");
        Frames(1);
        Assert.Equal("126 골드", TextOf("GoldText"));
    }

    [Fact]
    public void EndingClearsTheSaveScrollsAndFadesToTheEndingImage()
    {
        Load("Ending", ("Oar(Clone)", 2), ("Gold", 50));
        Assert.Equal(0, Pref("Oar(Clone)") + Pref("Gold"));
        Assert.False(Shown("fade"));
        float background = Y("background");
        Frames(130);
        Assert.True(Y("background") < background);
        Assert.True(Shown("fade"));
        Frames(150);
        Image fade = Find("fade").GetComponent<Image>();
        Assert.Equal("ending", fade.sprite.name);
        Assert.True(fade.color.r >= 1 && fade.color.a >= 1);
        Click("Lobby");
        Assert.Equal("Lobby", Engine.Scene);
        Engine.Load("Ending");
        Click("Exit");
        Assert.True(Engine.Quitted);
    }

    [Fact]
    public void RepairIsRefusedWithFewerThanThreePartsOrNothingBroken()
    {
        Load("InGameBodyShop", ("Shark(Clone)", 1), ("Oar(Clone)", 2), ("Sail(Clone)", 3), ("Window(Clone)", 3));
        foreach (string repair in new[] { "OarRepair", "SailRepair", "WindowRepair" }) Click(repair);
        Assert.Equal(1, Pref("Shark(Clone)"));
        Assert.Equal(8, Pref("Oar(Clone)") + Pref("Sail(Clone)") + Pref("Window(Clone)"));
        Assert.True(Shown("oar_Damage"));
    }

    [Fact]
    public void WindowsBreakAndAreRepairedOneAtATime()
    {
        Voyage();
        Touch("Rack1");
        Touch("Rack2");
        Touch("Rack1");
        Assert.True(Shown("window1_Damage") && Shown("window2_Damage") && Shown("window3_Damage"));
        Assert.Equal(85, Pref("MentalHp"));

        PlayerPrefs.SetInt("Window(Clone)", 9);
        Engine.Load("InGameBodyShop");
        Frames(1);
        Click("WindowRepair");
        Assert.True(Shown("window3_Img") && !Shown("window3_Damage"));
        Assert.Equal(2, Pref("Rack1(Clone)") + Pref("Rack2(Clone)"));
        Click("WindowRepair");
        Click("WindowRepair");
        Assert.Equal(0, Pref("Rack1(Clone)") + Pref("Rack2(Clone)") + Pref("Window(Clone)"));
        Assert.True(Shown("window1_Img") && Shown("window2_Img"));
    }

    [Fact]
    public void BuyingWithTooLittleGoldIsRefused()
    {
        Load("Store");
        for (int i = 0; i < 3; i++) Click("ShopSail(Clone)");
        Assert.Equal("금액이 부족합니다", TextOf("InfoText"));
        Assert.Equal(20, Pref("Gold"));
        Assert.Equal(2, Pref("Sail(Clone)"));
    }

    [Fact]
    public void MentalHpIsCappedAt100AndTheGameEndsAt0()
    {
        Voyage(("MentalHp", 95));
        Touch("Mermaid");
        Assert.Equal(100, Pref("MentalHp"));
        PlayerPrefs.SetInt("MentalHp", 10);
        Touch("Ghost");
        Assert.True(Shown("gameOverText"));
    }
}
