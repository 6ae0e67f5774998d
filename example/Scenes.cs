using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The scenes, built in code as Unity would load them: objects are made, given the values the
/// inspector would hold, and woken together when the build ends.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, "Loading", Loading);
        Engine.RegisterScene(1, "Menu", Menu);
        for (int i = 2; i <= 4; i++) Engine.RegisterScene(i, "Match" + i, Match);
        Engine.RegisterScene(5, "Demo", Match);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>The camera that Camera.main finds.</summary>
    static GameObject MainCamera(float x, float y, float z)
    {
        GameObject camera = Make("Main Camera", null, x, y, z);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>
    /// Gives every still-empty public field of a stand-in type a child object of its own, named
    /// after the field, as the inspector's references would. Tweens start disabled.
    /// </summary>
    static void Fill(Component owner)
    {
        foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = f.FieldType;
            if (f.GetValue(owner) != null || type.Assembly != typeof(Object).Assembly) continue;
            if (type == typeof(AudioClip) || type == typeof(Material))
            {
                var asset = (Object)Activator.CreateInstance(type);
                asset.name = f.Name;
                f.SetValue(owner, asset);
                continue;
            }
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) continue;
            GameObject child = Make(f.Name, owner.transform);
            if (type == typeof(GameObject)) f.SetValue(owner, child);
            else if (type == typeof(Transform)) f.SetValue(owner, child.transform);
            else
            {
                if (typeof(TweenAlpha).IsAssignableFrom(type) || typeof(TweenColor).IsAssignableFrom(type)) child.AddComponent<UISprite>();
                Component c = child.AddComponent(type);
                if (c is UITweener tween) tween.enabled = false;
                f.SetValue(owner, c);
            }
        }
    }

    static T Tween<T>(GameObject go, float duration, bool playing = false) where T : UITweener
    {
        var tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.enabled = playing;
        return tween;
    }

    static TweenAlpha Notice(UILabel label)
    {
        label.enabled = false;
        return label.GetComponent<TweenAlpha>() ?? Tween<TweenAlpha>(label.gameObject, 1);
    }

    // Scene 0: the splash with the logo, then the load of the menu.
    static void Loading()
    {
        var loading = Make("Loading").AddComponent<LoadingGame>();
        loading.TimeLoadNextScene = 1;
        GameObject logo = Make("Logo", loading.transform);
        logo.transform.localScale = Vector3.zero;
        var grow = Tween<TweenScale>(logo, 1, true);
        grow.from = Vector3.zero;
        var blood = logo.AddComponent<BloodLogo>();
        Fill(blood);
        blood.Particle1.SetActive(false);
        blood.Effect1.gameObject.AddComponent<Renderer>();
        blood.Effect2.gameObject.AddComponent<Renderer>();
        loading.Logo = logo.transform;
        Fill(loading);
        var fade = loading.HeroSquad.gameObject.AddComponent<TweenAlpha>();
        fade.from = 1;
        fade.to = 0;
        loading.ProgressBar.gameObject.SetActive(false);

        var flash = Make("LoadingTween").AddComponent<LoadingTween>();
        Fill(flash);
        flash.colorL = new Color(1, 0, 0);
    }

    // Scene 1: the menu with its camera, and the Shop, Equip and Casino screens closed.
    static void Menu()
    {
        GameObject camera = MainCamera(41, 32, -6);
        var drift = camera.AddComponent<ControllerCamera>();
        drift.PosView = Make("PosView", null, 41, 30, 20).transform;
        GameObject menu = Make("Menu");
        menu.AddComponent<Menu>();
        menu.AddComponent<AnalyticManager>();
        Shop();
        Equip();
        Casino();
    }

    static void Shop()
    {
        GameObject root = Make("Shop");
        root.SetActive(false);
        var shop = root.AddComponent<ShopGUI>();
        var track = new Transform[7];
        for (int i = 0; i < 7; i++) track[i] = Make("Pos" + i, root.transform, 100 * i).transform;
        (shop.Pos1, shop.Pos2, shop.Pos3, shop.Pos4, shop.Pos5) = (track[1], track[2], track[3], track[4], track[5]);
        string[] tabs = { "WeaponTab", "ArmorTab", "ItemsTab", "CashTab", "GoldTab" };
        var buttons = new ButtonShop[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject tab = Make(tabs[i], root.transform);
            tab.AddComponent<UILabel>().text = tabs[i];
            var button = buttons[i] = tab.AddComponent<ButtonShop>();
            (button.Pos0, button.Pos1, button.Pos2, button.Pos3, button.Pos4, button.Pos5, button.Pos6) =
                (track[0], track[1], track[2], track[3], track[4], track[5], track[6]);
            button.TweenPos = Tween<TweenPosition>(tab, 1);
            button.TweenCl = Tween<TweenColor>(tab, 1);
            button.TweenSl = Tween<TweenScale>(tab, 1);
            button.TweenSl.from = new Vector3(0.1f, 0.1f, 1);
            button.TweenSl.to = new Vector3(0.15f, 0.15f, 1);
            button.ButtonCollider = tab.AddComponent<BoxCollider>();
            button.ColorYellow = new Color(1, 1, 0);
            button.speedMove = 500;
            button.PosButton = track[i + 1];
            button.TweenPos.onFinished += button.FinishTweenPosition;
        }
        (shop.WeaponBtn, shop.ArmorBtn, shop.ItemsBtn, shop.CashBtn, shop.GoldBtn) = (buttons[0], buttons[1], buttons[2], buttons[3], buttons[4]);

        var side = new TweenPosition[4];
        for (int i = 0; i < 4; i++)
        {
            side[i] = Tween<TweenPosition>(Make("Category" + (i + 1), root.transform), 0.3f);
            side[i].to = new Vector3(20, 0, 0);
        }
        (shop.TweenPosBtn1, shop.TweenPosBtn2, shop.TweenPosBtn3, shop.TweenPosBtn4) = (side[0], side[1], side[2], side[3]);

        shop.TexNoti = Make("ShopNotice", root.transform).AddComponent<UILabel>();
        shop.TweenTextNoti = Notice(shop.TexNoti);
        GameObject panels = Make("Panels", root.transform);
        shop.ScrollViewItem = panels.AddComponent<UIScrollView>();
        var center = panels.AddComponent<UICenterOnChild>();
        shop.PanelScroll = panels.AddComponent<UIPanel>();
        var bg = new ItemBgInShop[9];
        for (int p = 1; p <= 9; p++)
        {
            GameObject panel = Make(p.ToString(), panels.transform, 200 * (p - 1));
            panel.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            var item = bg[p - 1] = panel.AddComponent<ItemBgInShop>();
            item.TweenScale1 = Tween<TweenScale>(panel, 0.15f);
            item.TweenScale1.from = new Vector3(0.01f, 0.01f, 1);
            item.TweenScale1.to = new Vector3(1, 0.01f, 1);
            item.TweenScale2 = Tween<TweenScale>(panel, 0.15f);
            item.TweenScale2.from = item.TweenScale1.to;
            item.TimeDelay = 0.1f;
            item.Weapon1 = Make("Gun1" + p, panel.transform).AddComponent<Animator>();
            item.Weapon2 = Make("Gun2" + p, panel.transform).AddComponent<Animator>();
            item.Weapon3 = Make("Gun3" + p, panel.transform).AddComponent<Animator>();
            (item.Price1, item.Price2, item.Price3) = (500 + 100 * p, 1000 + 100 * p, 1500 + 100 * p);
            (item.MoveItemBG, item.ScrollView, item.TexNoti, item.TweenTextNoti) = (center, shop.ScrollViewItem, shop.TexNoti, shop.TweenTextNoti);
            Fill(item);
            item.BuyMenu.SetActive(false);
        }
        for (int p = 0; p < 9; p++)
        {
            int pair = p == 8 ? 8 : p ^ 1;
            bg[p].ItemBgBuy = bg[p].ItemBgBuyYC = bg[pair];
        }
        (shop.ItemBg1, shop.ItemBg2, shop.ItemBg3, shop.ItemBg4, shop.ItemBg5, shop.ItemBg6, shop.ItemBg7, shop.ItemBg8, shop.ItemBg9) =
            (bg[0], bg[1], bg[2], bg[3], bg[4], bg[5], bg[6], bg[7], bg[8]);

        ItemArmor Item(string name) => ItemPack(name, root.transform);
        (shop.itemArmor1, shop.itemArmor2, shop.itemArmor3) = (Item("1"), Item("2"), Item("3"));
        (shop.itemCash1, shop.itemCash2, shop.itemCash3, shop.itemCash4, shop.itemCash5, shop.itemCash6) =
            (Item("Cash1"), Item("Cash2"), Item("Cash3"), Item("Cash4"), Item("Cash5"), Item("Cash6"));
        (shop.itemGold1, shop.itemGold2, shop.itemGold3, shop.itemGold4, shop.itemGold5, shop.itemGold6) =
            (Item("Gold1"), Item("Gold2"), Item("Gold3"), Item("Gold4"), Item("Gold5"), Item("Gold6"));
        (shop.itemItem1, shop.itemItem2, shop.itemItem3) = (Item("Item1"), Item("Item2"), Item("Item3"));
        Fill(shop);
    }

    static ItemArmor ItemPack(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.transform.localScale = Vector3.zero;
        var item = go.AddComponent<ItemArmor>();
        item.TweenScale1 = Tween<TweenScale>(go, 0.15f);
        item.TweenScale1.from = Vector3.zero;
        item.TweenScale1.to = new Vector3(1, 0.1f, 1);
        item.TweenScale2 = Tween<TweenScale>(go, 0.15f);
        item.TweenScale2.from = item.TweenScale1.to;
        return item;
    }

    static void Equip()
    {
        GameObject root = Make("Equip");
        root.SetActive(false);
        var equip = root.AddComponent<EquipGUI>();
        GameObject model = Make("Model", root.transform);
        model.tag = "ModelEquip";
        model.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
        equip.Model = model.transform;
        equip.CamGUI = Make("CamGUI", root.transform, 0, 0, -10).AddComponent<Camera>();
        equip.Effect = Make("Effect", root.transform).transform;
        equip.Effect.gameObject.AddComponent<Renderer>();
        equip.Noti = Make("Noti", root.transform).AddComponent<UILabel>();
        equip.NotiTween = Notice(equip.Noti);
        for (int i = 1; i <= 3; i++) Make("Button" + i, root.transform).AddComponent<UISprite>();
        Fill(equip);
        foreach (UISprite slot in new[] { equip.item1, equip.item2, equip.item3, equip.item4, equip.item5, equip.item6 }) slot.enabled = false;
        var grid = Make("Grid", equip.ScrollView.transform).AddComponent<UIGrid>();
        grid.enabled = false;
        var unlock = new AudioClip { name = "Unlock" };
        for (int c = 1; c <= 3; c++)
            for (int p = 1; p <= 9; p++)
            {
                GameObject gun = Make("Gun" + c + p, grid.transform);
                gun.tag = "Gun" + c;
                var sprite = gun.AddComponent<UISprite>();
                (sprite.spriteName, sprite.width, sprite.height) = (gun.name, 100 + c, 40 + p);
                gun.AddComponent<UIPlaySound>();
                var lockGun = gun.AddComponent<SetLockEquip>();
                (lockGun.Lock, lockGun.NameGun, lockGun.GirdGun, lockGun.AudioUnLock) = (Make(gun.name + "Lock", gun.transform), gun.name, grid, unlock);
                lockGun.Lock.SetActive(c + p > 2);
            }
    }

    static void Casino()
    {
        GameObject root = Make("Casino");
        root.SetActive(false);
        var casino = root.AddComponent<CasinoGUI>();
        var reels = new UIScrollView[3];
        for (int r = 0; r < 3; r++)
        {
            GameObject reel = Make("Reel" + (r + 1), root.transform);
            reels[r] = reel.AddComponent<UIScrollView>();
            reel.AddComponent<UICenterOnChild>();
            for (int k = 0; k < 5; k++)
            {
                GameObject item = Make("Reel" + (r + 1) + "Item" + k, reel.transform, 0, -100 * k);
                item.AddComponent<ItemCasino>();
                item.AddComponent<UISprite>();
                Tween<TweenScale>(item, 0.3f).to = new Vector3(1.2f, 1.2f, 1);
            }
        }
        (casino.Scroll1, casino.Scroll2, casino.Scroll3) = (reels[0], reels[1], reels[2]);
        (casino.CenterItem1, casino.CenterItem2, casino.CenterItem3) =
            (reels[0].GetComponent<UICenterOnChild>(), reels[1].GetComponent<UICenterOnChild>(), reels[2].GetComponent<UICenterOnChild>());
        GameObject lever = Make("Lever", root.transform);
        casino.Lever = lever.AddComponent<UISlider>();
        casino.Lever.onChange += casino.OnChangeValue;
        casino.boxThumb = Make("Thumb", lever.transform).AddComponent<BoxCollider>();
        var led = Make("LED", root.transform).AddComponent<LedControl>();
        led.LedList = new UISprite[12];
        for (int i = 0; i < 12; i++) led.LedList[i] = Make("Led" + i, led.transform).AddComponent<UISprite>();
        casino.LED = led;
        casino.labelGold = Make("GoldWon", root.transform).AddComponent<UILabel>();
        casino.TweenAlphaGold = Notice(casino.labelGold);
        casino.TweenPosGold = Tween<TweenPosition>(casino.labelGold.gameObject, 1);
        casino.Item = Make("ItemWon", root.transform).AddComponent<UISprite>();
        casino.Item.enabled = false;
        casino.TweenAlphaItem = Tween<TweenAlpha>(casino.Item.gameObject, 1);
        casino.TweenScaleItem = Tween<TweenScale>(casino.Item.gameObject, 1);
        casino.TexNoti = Make("CasinoNotice", root.transform).AddComponent<UILabel>();
        Notice(casino.TexNoti);
        Fill(casino);
    }

    // Scenes 2 to 4 and "Demo": the match.
    static void Match()
    {
        GameObject camera = MainCamera(0, 2, -10);
        camera.AddComponent<AudioSource>();

        GameObject player = Make("Player");
        var fps = player.AddComponent<FPSPlayer>();
        var walker = player.AddComponent<FPSRigidBodyWalker>();
        var input = player.AddComponent<InputControl>();
        var gui = player.AddComponent<GUIInGame>();
        gui.TexNoti = Make("MatchNotice", player.transform).AddComponent<UILabel>();
        gui.TweenTextNoti = Notice(gui.TexNoti);
        Fill(gui);
        foreach (GameObject window in new[] { gui.PauseWindow, gui.WinLostWindow, gui.WinButtonGird, gui.LostButtonGird }) window.SetActive(false);
        gui.LoadingSprite.enabled = false;
        gui.AiPrefab = new GameObject[29];
        gui.AiPrefab[0] = Mission("Tutorial", player.transform, walker);
        for (int k = 1; k < 29; k++) gui.AiPrefab[k] = Mission((9 + k).ToString(), player.transform, walker);

        var help = Make("Help").AddComponent<HelpGame>();
        help.InputControlPlayer = input;
        help.Player = fps;
        help.LabelHelpMain = Make("HelpMain").AddComponent<UILabel>();
        Fill(help);

        var ring = new AutoWayPoint[4];
        for (int i = 0; i < 4; i++)
        {
            ring[i] = Make("WayPoint" + (i + 1), null, i % 3 == 0 ? 10 : -10, 0, i < 2 ? 10 : -10).AddComponent<AutoWayPoint>();
            ring[i].waypointNumber = i + 1;
        }
        foreach (AutoWayPoint point in ring)
            foreach (AutoWayPoint other in ring)
                if (other != point) point.connected.Add(other);
        GameObject enemy = Make("Walker");
        enemy.AddComponent<Animation>().AddClip("walk");
        enemy.AddComponent<AI_NEW>().firstWayPoint = ring[0];

        GameObject mover = Make("Mover", null, 5, 0, 5);
        mover.AddComponent<Animation>().AddClip("Walk");
        mover.AddComponent<Move>();

        GameObject death = Make("DeathCamera", null, 0, 50, 0);
        death.SetActive(false);
        death.AddComponent<MoveCamera>().TargetDie = Make("TargetDie", null, 0, 50, 20).transform;

        Make("Billboard", null, 10, 0, 10).AddComponent<LookAtCamera>();

        GameObject crate = Engine.MakePrefab(Make("Crate"));
        crate.AddComponent<Animation>().AddClip("Walk");
        crate.AddComponent<Move>();
        Make("Spawner").AddComponent<LoadGamePrefab>().LoadPrefab = crate;

        gui.CreatGame();
    }

    /// <summary>A mission prefab: its GamePlay, the eight enemies, three targets, waves and layouts.</summary>
    static GameObject Mission(string name, Transform player, FPSRigidBodyWalker walker)
    {
        GameObject root = Engine.MakePrefab(Make(name));
        var game = root.AddComponent<GamePlay>();
        game.TargetPlayer = player;
        game.ControlWalkerPlayer = walker;
        game.PlayerStart = Make("PlayerStart", root.transform).transform;
        game.TargetPosition = new Transform[3];
        for (int i = 0; i < 3; i++) game.TargetPosition[i] = Make("Target" + (i + 1), root.transform, 0, 0, 10 * (i + 1)).transform;
        game.Move = new[] { 1, 2 };
        game.WaveLevel = new[]
        {
            new GamePlay.Wave { Enemy1 = 0, Enemy2 = 1, Enemy3 = -1, Enemy4 = -1 },
            new GamePlay.Wave { Enemy1 = 0, Enemy2 = 1, Enemy3 = 0, Enemy4 = 1 },
        };
        game.ENEMY = new GamePlay.EnemyAI[2];
        for (int e = 0; e < 2; e++)
        {
            Transform pos = Make("EnemyPos" + e, root.transform, 10 * e, 0, 40).transform;
            game.ENEMY[e] = new GamePlay.EnemyAI
            {
                PosEnemy = pos,
                ListPosMoveEnemy = new[] { pos },
                WayPoint = pos.gameObject.AddComponent<AutoWayPoint>(),
                hoisinh = e == 0,
            };
        }
        var skins = new[] { new Material { name = "Skin1" }, new Material { name = "Skin2" } };
        var enemies = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject enemy = enemies[i] = Make((i < 4 ? "Enemy" : "EnemyX") + (i % 4 + 1), root.transform);
            enemy.tag = "Flesh";
            enemy.AddComponent<CharacterDamage>();
            var skin = enemy.AddComponent<RandomTexture>();
            (skin.EnemySkin, skin.Material1, skin.Material2) = (enemy.AddComponent<SkinnedMeshRenderer>(), skins[0], skins[1]);
        }
        (game.Enemy1, game.Enemy2, game.Enemy3, game.Enemy4, game.EnemyX1, game.EnemyX2, game.EnemyX3, game.EnemyX4) =
            (enemies[0], enemies[1], enemies[2], enemies[3], enemies[4], enemies[5], enemies[6], enemies[7]);
        return root;
    }
}
