/*
 * Exercises ShopGUI through its button methods and named Program steps, after OpenShop seeds gold,
 * cash and armor in PlayerPrefs and opens the shop. Purchases are checked against stored prefs and
 * labels, so prices are read off differences in gold. Closing and reopening the shop reads the
 * prefs again, which is how tests change stock or money partway through.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Cash and armor default to 0, so only the balances a test names start above zero.
    /// </summary>
    static ShopGUI OpenShop(int gold, int cash = 0, int armor = 0)
    {
        PlayerPrefs.SetInt("Gold", gold);
        PlayerPrefs.SetInt("Cash", cash);
        PlayerPrefs.SetInt("Armor", armor);
        Open("Shop");
        return ShopGUI.Shop;
    }

    [Fact]
    public void TabChangeSlidesTheChosenLabelToPos1AndPlaysItsItemsIn()
    {
        ShopGUI shop = OpenShop(0);
        shop.CloseAllLeftButton();
        // After 1.5 seconds the chosen tab label sits at Pos1 in yellow at scale 0.15. The
        // unchosen weapon label rests at Pos5 in black, and the armor items have finished scaling
        // in.
        shop.ArmorButton();
        Engine.Run(1.5f);
        Transform armor = shop.ArmorBtn.transform, weapon = shop.WeaponBtn.transform;
        Near(shop.Pos1.position, armor.position);
        Assert.Equal(new Color(1, 1, 0), armor.GetComponent<UILabel>().color);
        Assert.Equal(0.15f, armor.localScale.x, 3);
        Near(shop.Pos5.position, weapon.position);
        Assert.Equal(Color.black, weapon.GetComponent<UILabel>().color);
        Assert.Equal(Vector3.one, shop.itemArmor1.transform.localScale);
        Assert.Equal(-74, shop.TweenPosBtn1.transform.localPosition.x);
        Assert.True(shop.LabelArmor.enabled);
    }

    [Fact]
    public void CategoryButtonShowsEachPanelsWeaponAndPrice()
    {
        ShopGUI shop = OpenShop(0);
        // Each category button fills the item panels with its own gun series. Button1 puts Gun11
        // first; Button2 runs from Gun21 to Gun29, with Gun21 at 1100 and Gun29 at 1900. Its tab
        // slides to x 20 while the other tab returns to 0.
        shop.Button1(shop.TweenPosBtn1.transform);
        Engine.Run(1);
        Assert.Equal("Gun11", shop.ItemBg1.Name.text);
        shop.Button2(shop.TweenPosBtn2.transform);
        Engine.Run(1);
        Assert.Equal("Gun21", shop.ItemBg1.Name.text);
        Assert.Equal("1100$", shop.ItemBg1.Price.text);
        Assert.Equal("Gun29", shop.ItemBg9.Name.text);
        Assert.Equal(1900, shop.ItemBg9.PriceGun);
        Assert.Equal(20, shop.TweenPosBtn2.transform.localPosition.x);
        Assert.Equal(0, shop.TweenPosBtn1.transform.localPosition.x);
    }

    [Fact]
    public void BuyingAGunSavesItsKeyAndChargesItsPriceOrSaysNotEnoughGold()
    {
        ShopGUI shop = OpenShop(700);
        // Buy opens the confirm menu and starts the model rotating, and NO closes both.
        Program.Step("1.ButtonBuy");
        Assert.True(shop.ItemBg2.BuyMenu.activeSelf);
        Assert.True(shop.ItemBg1.Weapon1.GetBool("Rotate"));
        Program.Step("2.ButtonNO");
        Assert.False(shop.ItemBg2.BuyMenu.activeSelf);
        Assert.False(shop.ItemBg1.Weapon1.GetBool("Rotate"));
        Program.Step("1.ButtonBuy");
        // YES on Gun11 with 700 gold leaves 100, so the gun costs 600. The purchase saves its key
        // and hides its buy button.
        Program.Step("2.ButtonYES");
        Assert.True(PlayerPrefs.HasKey("Gun11"));
        Assert.Equal(100, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("100$", shop.Gold.text);
        Assert.False(shop.ItemBg1.ButtonBuyGO.activeSelf);

        // Gun13 costs more than the 100 left, so it is refused: no key is saved and the gold is
        // kept.
        Program.Step("3.ButtonBuy");
        Program.Step("4.ButtonYES");
        Assert.Equal("Not enough gold!", shop.TexNoti.text);
        Assert.False(PlayerPrefs.HasKey("Gun13"));
        Assert.Equal(100, PlayerPrefs.GetInt("Gold"));

        // A stored Gun23 of 0 still leaves its buy button showing after reopening with 900 gold.
        // Buying it then costs 800.
        PlayerPrefs.SetInt("Gun23", 0);
        shop.Button2(shop.TweenPosBtn2.transform);
        Engine.Run(1);
        Program.Step("close:Shop");
        PlayerPrefs.SetInt("Gold", 900);
        Program.Step("open:Shop");
        Assert.True(shop.ItemBg3.ButtonBuyGO.activeSelf);
        Program.Step("3.ButtonBuy");
        Program.Step("4.ButtonYES");
        Assert.Equal(100, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void ArmorPacksAddUpToTheCapAndRefuseAtIt()
    {
        ShopGUI shop = OpenShop(1000, armor: 40);
        // Worked numbers: 40 armor plus pack 2 gives 90, and pack 1 then brings it to the cap of
        // 100. The two packs together cost 400 of the 1000 gold.
        shop.BuyArmorItem(new GameObject("2"));
        Assert.Equal(90, PlayerPrefs.GetInt("Armor"));
        shop.BuyArmorItem(new GameObject("1"));
        Assert.Equal("100AC", shop.LabelArmor.text);
        Assert.Equal(600, PlayerPrefs.GetInt("Gold"));
        // At the cap, pack 3 is refused and nothing is charged.
        shop.BuyArmorItem(new GameObject("3"));
        Assert.Equal("You have maximum AC!", shop.TexNoti.text);
        Assert.Equal(600, PlayerPrefs.GetInt("Gold"));

        // With 10 armor but 399 gold, pack 3 is refused for lack of gold and armor stays at 10, so
        // pack 3 costs more than 399.
        PlayerPrefs.SetInt("Armor", 10);
        PlayerPrefs.SetInt("Gold", 399);
        Program.Step("close:Shop");
        Program.Step("open:Shop");
        shop.BuyArmorItem(new GameObject("3"));
        Assert.Equal("Not enough gold!", shop.TexNoti.text);
        Assert.Equal(10, PlayerPrefs.GetInt("Armor"));
    }

    [Fact]
    public void ItemsCostTheirPriceInGoldOrAreRefused()
    {
        ShopGUI shop = OpenShop(450);
        // Three items use exactly the 450 gold and add one of each. A fourth buy with 0 gold is
        // refused.
        shop.ButtonItem1();
        shop.ButtonItem2();
        shop.ButtonItem3();
        Assert.Equal((1, 1, 1, 0), (PlayerPrefs.GetInt("Health"), PlayerPrefs.GetInt("Silencer"), PlayerPrefs.GetInt("Bullet"), PlayerPrefs.GetInt("Gold")));
        shop.ButtonItem1();
        Assert.Equal("Not enough gold!", shop.TexNoti.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Health"));
    }

    [Fact]
    public void CashTurnsIntoGoldAtEachPacksRate()
    {
        ShopGUI shop = OpenShop(0, cash: 650);
        // Packs 6 and 2 together use all 650 cash and add 9500 gold. Pack 1 is then refused for
        // lack of cash.
        shop.ButtonGold6();
        shop.ButtonGold2();
        Assert.Equal(9500, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("0C", shop.LabelCash.text);
        shop.ButtonGold1();
        Assert.Equal("Not enough cash!", shop.TexNoti.text);
        Assert.Equal(9500, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void BuyingCashAsksTheStoreWhichAnswersUnpaid()
    {
        ShopGUI shop = OpenShop(0, cash: 5);
        // The store request prints that the test product answered unpaid. After reopening, cash is
        // still 5.
        string printed = Printed(() => shop.ButtonCash1());
        Assert.Contains("android.test.purchased answered unpaid", printed);
        Program.Step("close:Shop");
        Program.Step("open:Shop");
        Assert.Equal(5, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("5C", shop.LabelCash.text);
    }
}
