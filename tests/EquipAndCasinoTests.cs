/*
 * Tests the equip and casino screens by driving them through named steps, engine frames and mouse
 * input, then reading back saved keys and widget state. Keys are set before a screen opens so that
 * it starts from known stock. The model test steps frames one at a time so that each mouse press
 * counts as a fresh click only once. The casino test checks every pull against the reward range
 * that its reel match allows.
 */
using UnityEngine;
using Xunit;

public class EquipAndCasinoTests : GameTest
{
    [Fact]
    public void EquipMovesStockIntoTheMatchOrRefuses()
    {
        // Two health packs and one silencer in stock, so Button1 can move stock twice and Button3
        // only once.
        PlayerPrefs.SetInt("Health", 2);
        PlayerPrefs.SetInt("Silencer", 1);
        Open("Equip");
        var equip = Find<EquipGUI>("Equip");
        Assert.Equal("2", equip.NumberItemTable1.text);
        Program.Step("Equip.SetItem:Button1");
        // The second press empties Health, leaving 0 in stock and 2 equipped.
        Program.Step("Equip.SetItem:Button1");
        Assert.Equal((0, 2), (PlayerPrefs.GetInt("Health"), PlayerPrefs.GetInt("Health_equip")));
        Assert.Equal("2", equip.NumberItem1.text);
        // No Bullet key was set, so Button2 finds no stock and must answer with the shop notice.
        Program.Step("Equip.SetItem:Button2");
        Assert.Equal("You can buy mags box in shop!", equip.Noti.text);
        Program.Step("Equip.SetItem:Button3");
        Assert.Equal(1, PlayerPrefs.GetInt("Silencer_equip"));
        Assert.True(equip.item3.enabled);
        // The silencer stock is now 0, so a second press must refuse instead of equipping again.
        Program.Step("Equip.SetItem:Button3");
        Assert.Equal("You can buy silencer in shop!", equip.Noti.text);
    }

    [Fact]
    public void EquipGunsFillTheirSlotsAndComeBackOnReopening()
    {
        // Only Gun25 and Gun31 are set, and each at 0; Gun11 is expected to be usable without a
        // key.
        PlayerPrefs.SetInt("Gun25", 0);
        PlayerPrefs.SetInt("Gun31", 0);
        Program.Start();
        // The test takes the sprites before opening so that it sees the same objects the screen
        // updates.
        UISprite gun2 = Find<UISprite>("Gun25"), gun3 = Find<UISprite>("Gun31");
        Program.Step("open:Equip");
        var equip = Find<EquipGUI>("Equip");
        Assert.Equal("1", gun2.name);
        equip.SetGun(Find<UISprite>("Gun11"), Find("Gun11Lock"));
        equip.SetGun(gun2, Find("Gun25Lock"));
        equip.SetGun(gun3, Find("Gun31Lock"));
        Assert.Equal(("Gun11", "Gun25", "Gun31"), (PlayerPrefs.GetString("NameGun1"), PlayerPrefs.GetString("NameGun2"), PlayerPrefs.GetString("NameGun3")));
        // Gun12 has no key, so the screen must refuse it and leave the first slot holding Gun11.
        equip.SetGun(Find<UISprite>("Gun12"), Find("Gun12Lock"));
        Assert.Equal("Go to shop to buy this gun!", equip.Noti.text);
        Assert.Equal("Gun11", equip.item4.spriteName);

        Program.Step("close:Equip");
        // The slots are blanked while the screen is closed, so reopening has to rebuild them from
        // the NameGun keys.
        foreach (UISprite slot in new[] { equip.item4, equip.item5, equip.item6 }) (slot.enabled, slot.spriteName, slot.width) = (false, null, 0);
        Program.Step("open:Equip");
        Assert.Equal(("Gun11", "Gun25", "Gun31"), (equip.item4.spriteName, equip.item5.spriteName, equip.item6.spriteName));
        Assert.True(equip.item6.enabled);
        Assert.Equal((103, 41), (equip.item6.width, equip.item6.height));
    }

    [Fact]
    public void ModelSpinsIdleAndTurnsOnlyWhileADragIsOnIt()
    {
        Open("Equip");
        Transform model = Find("Model").transform;
        float y = model.localEulerAngles.y;
        // One second of idle frames is expected to turn the model by 35 degrees.
        Engine.Run(1);
        Assert.Equal(y + 35, model.localEulerAngles.y, 1);

        Input.SetMouse(new Vector3(400, 240), true);
        Engine.Frame();
        y = model.localEulerAngles.y;
        // A 50-pixel drag to the right is expected to turn the model by -5 degrees, which is 0.1
        // degree a pixel against the drag.
        Input.SetMouse(new Vector3(450, 240), true);
        Engine.Frame();
        Assert.Equal(y - 5, model.localEulerAngles.y, 1);
        // The press stays held but moves to x 700, where no turn is expected.
        Input.SetMouse(new Vector3(700, 240), true);
        y = model.localEulerAngles.y;
        Engine.Frame();
        Assert.Equal(y, model.localEulerAngles.y, 1);
    }

    [Fact]
    public void LeverPullSpinsTheReelsToTheDrawAndPaysItsReward()
    {
        PlayerPrefs.SetInt("Gold", 1000);
        Open("Casino");
        var casino = Find<CasinoGUI>("Casino");
        Assert.False(casino.boxThumb.enabled);
        Program.Step("Casino.BuySpin");
        // One spin purchase costs all 1000 gold and grants 3 pulls.
        Assert.Equal((0, 3), (PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Casino")));
        Assert.True(casino.boxThumb.enabled);

        // Here pull is the count expected after each lever release, so the pulls go 3 to 2, 2 to
        // 1, then 1 to 0.
        for (int pull = 2; pull >= 0; pull--)
        {
            int health = PlayerPrefs.GetInt("Health"), bullet = PlayerPrefs.GetInt("Bullet"), gold = PlayerPrefs.GetInt("Gold");
            Program.Step("Lever.value=0.2");
            casino.Lever.onDragFinished();
            Assert.Equal(pull, PlayerPrefs.GetInt("Casino"));
            Assert.True(casino.LED.CheckLED);
            // Eight seconds of frames are expected to be enough for the reels to stop and the LED
            // to switch off.
            Engine.Run(8);
            Assert.False(casino.LED.CheckLED);
            UICenterOnChild[] reels = { casino.CenterItem1, casino.CenterItem2, casino.CenterItem3 };
            foreach (UICenterOnChild reel in reels) Assert.Same(reel.transform.GetChild(reel.ItemKey).gameObject, reel.centeredObject);
            Assert.Equal(1, casino.Lever.value);
            Assert.Equal(0, casino.Stop);
            int won = PlayerPrefs.GetInt("Gold") - gold, items = PlayerPrefs.GetInt("Health") - health + PlayerPrefs.GetInt("Bullet") - bullet;
            (int a, int b, int c) = (reels[0].ItemKey, reels[1].ItemKey, reels[2].ItemKey);
            // Three matching reels pay 1000 to 2999 gold; a pair pays either one health or bullet
            // item or 350 to 749 gold; no match pays nothing.
            if (a == b && b == c) Assert.InRange(won, 1000, 2999);
            else if (a == b || b == c || a == c) Assert.True(items == 1 && won == 0 || items == 0 && won >= 350 && won < 750);
            else Assert.Equal((0, 0), (won, items));
        }
        Assert.False(casino.boxThumb.enabled);
    }
}
