/*
 * Drives one shop panel that shows up to three weapon variants and, through a paired panel, a buy
 * confirmation. An item panel's ButtonBuy spins the chosen variant and asks the confirmation panel
 * (ItemBgBuy) to replay its tween into the buy menu. That panel's ButtonNO and ButtonYES read the
 * item panel held in ItemBgBuyYC for its price, name and spinning animator. Panel switches go
 * through ReplayTween, which shrinks a fully shown panel and then, after a wait, lets the
 * PlayForward coroutine swap the content and scale it back up. Purchases are kept as PlayerPrefs
 * keys named after the weapon name label, and the gold balance lives in ShopGUI.Shop.
 */
using UnityEngine;
using System.Collections;

public class ItemBgInShop : MonoBehaviour
{

    /// <summary>
    /// First of two scale tweens run one after the other: forward, TweenScale2 starts after
    /// TweenScale1.duration, and in reverse the order flips.
    /// </summary>
    public TweenScale TweenScale1;
    public TweenScale TweenScale2;
    /// <summary>
    /// Extra seconds added before the reverse in ReplayTween and to the wait in PlayForward.
    /// </summary>
    public float TimeDelay;
    /// <summary>
    /// Selected variant from 1 to 3, matching Weapon1..Weapon3 and Price1..Price3, with PriceGun
    /// holding the matching price; 0 is only passed to ReplayTween to ask for the buy menu.
    /// </summary>
    public int KeyItem;
    public Animator Weapon1;
    public Animator Weapon2;
    public Animator Weapon3;
    /// <summary>
    /// Animator set spinning by ButtonBuy; the confirmation panel reads it from ItemBgBuyYC, and
    /// PlayForward and CloseWindown clear it.
    /// </summary>
    Animator LastAnimator;
    public UILabel Name;
    public UILabel Price;
    public int PriceGun;
    public int Price1;
    public int Price2;
    public int Price3;

    /// <summary>
    /// Confirmation panel opened by ButtonBuy; ItemBgBuyYC is the item panel whose purchase that
    /// confirmation handles.
    /// </summary>
    public ItemBgInShop ItemBgBuy;
    public ItemBgInShop ItemBgBuyYC;
    public GameObject BuyMenu;
    public GameObject BuyView;

    public UICenterOnChild MoveItemBG;
    public UIScrollView ScrollView;

    public GameObject ButtonBuyGO;
    public UILabel TexNoti;
    public TweenAlpha TweenTextNoti;
    // Use this for initialization
    void OnEnable()
    {
        // The weapon name doubles as the PlayerPrefs purchase key; an owned weapon hides the buy
        // button, while an unowned one leaves the button as it was.
        if (PlayerPrefs.HasKey(Name.text))
        {
            ButtonBuyGO.SetActive(false);
        }
    }

   
    void Start()
    {
        KeyItem = 1;
        Price.text = Price1.ToString() + "$";
        PriceGun = Price1;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ButtonBuy()
    {
        // The GameObject name must parse as an integer or int.Parse throws; names count from 1, so
        // the key counts from 0, e.g. the name "3" gives 2.
        MoveItemBG.ItemKey = int.Parse(this.name) - 1;
        MoveItemBG.Recenter();
        // Scrolling stays off until ButtonNO or a successful ButtonYES turns it back on.
        ScrollView.enabled = false;
        // Each case spins the chosen variant and opens the confirmation; a KeyItem outside 1 to 3
        // does nothing beyond the recenter and the scroll lock.
        switch (KeyItem)
        {
            case 1:
                Weapon1.SetBool("Rotate", true);
                LastAnimator = Weapon1;
                ItemBgBuy.gameObject.SetActive(true);
                ItemBgBuy.ReplayTween(0);
                break;
            case 2:
                Weapon2.SetBool("Rotate", true);
                LastAnimator = Weapon2;
                ItemBgBuy.gameObject.SetActive(true);
                ItemBgBuy.ReplayTween(0);
                break;
            case 3:
                Weapon3.SetBool("Rotate", true);
                LastAnimator = Weapon3;
                ItemBgBuy.gameObject.SetActive(true);
                ItemBgBuy.ReplayTween(0);
                break;
        }
    }

    public void ButtonNO()
    {
        // -1 drops the item selection made in ButtonBuy.
        MoveItemBG.ItemKey = -1;
        ScrollView.enabled = true;
        // Replays this panel's own tween with its KeyItem, turning it from the buy menu back to
        // the weapon view.
        ReplayTween(KeyItem);
        ItemBgBuyYC.LastAnimator.SetBool("Rotate", false);
    }

    public void ButtonYES()
    {
        // The price comes from the item panel being confirmed, and equal gold is enough, e.g. 500
        // gold buys a weapon priced at 500.
        if (ShopGUI.Shop.intGold >= ItemBgBuyYC.PriceGun)
        {
            MoveItemBG.ItemKey = -1;
            ScrollView.enabled = true;
            ReplayTween(KeyItem);
            ItemBgBuyYC.LastAnimator.SetBool("Rotate", false);
            ItemBgBuyYC.ButtonBuyGO.SetActive(false);
            // Only the key's presence matters, since every ownership check here uses HasKey; the
            // stored 0 is not read.
            PlayerPrefs.SetInt(ItemBgBuyYC.Name.text, 0);
            PlayerPrefs.Save();
            // text noti
            TexNoti.enabled = true;
            TexNoti.text = "You was buy " + ItemBgBuyYC.Name.text;
            TweenTextNoti.ResetToBeginning();
            TweenTextNoti.PlayForward();
            // The new balance is also saved under "Gold", e.g. 800 gold minus a price of 300
            // stores 500.
            ShopGUI.Shop.intGold -= ItemBgBuyYC.PriceGun;
            ShopGUI.Shop.Gold.text = ShopGUI.Shop.intGold.ToString() +"$";
            PlayerPrefs.SetInt("Gold", ShopGUI.Shop.intGold);
            PlayerPrefs.Save();


        }
        else
        {
            TexNoti.enabled = true;
            TexNoti.text = "Not enough gold!";
            TweenTextNoti.ResetToBeginning();
            TweenTextNoti.PlayForward();
        }
    }

    public void CloseWindown()
    {
        // Reverse runs TweenScale2 first and TweenScale1 after TweenScale2.duration, the mirror of
        // the forward order in ShowWindown.
        TweenScale2.delay = 0;
        TweenScale1.delay = TweenScale2.duration;
        TweenScale1.PlayReverse();
        TweenScale2.PlayReverse();
        // Stops and hides the spinning variant, so the next opening starts without it.
        if (LastAnimator)
        {
            LastAnimator.SetBool("Rotate", false);
            LastAnimator.gameObject.SetActive(false);
            LastAnimator = null;
        }
    }
    public void ShowWindown()
    {
        gameObject.SetActive(true);
        TweenScale1.delay = 0;
        TweenScale2.delay = TweenScale1.duration;
        TweenScale1.PlayForward();
        TweenScale2.PlayForward();
        BuyView.SetActive(true);
        if (BuyMenu)
        {
            BuyMenu.SetActive(false);
        }
        // A panel with no Weapon1 hides itself, though the remaining steps still run on the hidden
        // object.
        if (Weapon1)
        {
            Weapon1.gameObject.SetActive(true);
            Name.text = Weapon1.name;
        }
        else
            gameObject.SetActive(false);
        if (Weapon2)
        {
            Weapon2.gameObject.SetActive(false);
        }
        if (Weapon3)
        {
            Weapon3.gameObject.SetActive(false);
        }
        KeyItem = 1;
        PriceGun = Price1;
        Price.text = Price1.ToString() + "$";
        // The buy button shows only while the first variant's name is not yet a purchase key.
        ButtonBuyGO.SetActive(!PlayerPrefs.HasKey(Name.text));
    }
    public void ReplayTween(int WeaponType)
    {
        // Only a fully scaled panel is reversed first, TweenScale2 after TimeDelay and then
        // TweenScale1 after TweenScale2.duration more; a panel already shrunk goes straight to the
        // delayed PlayForward.
        if (transform.localScale == TweenScale2.to)
        {
            TweenScale2.delay = TimeDelay;
            TweenScale1.delay = TweenScale2.duration + TimeDelay;
            TweenScale1.PlayReverse();
            TweenScale2.PlayReverse();
        }
        // Started by method name, with WeaponType passed as its single argument.
        StartCoroutine("PlayForward", WeaponType);
    }
    IEnumerator PlayForward(int _WeaponType)
    {
        // When both tweens share a duration this wait ends with the reverse: with durations of 0.3
        // and TimeDelay 0.1, TweenScale2 reverses from 0.1 to 0.4, TweenScale1 from 0.4 to 0.7,
        // and the wait is 0.3*2+0.1 = 0.7 seconds.
        yield return new WaitForSeconds(TweenScale1.duration * 2 + TimeDelay);
        switch (_WeaponType)
        {
            // Case 0 hides every variant and shows BuyMenu, the layout the confirmation panel
            // uses.
            case 0:
                if (Weapon1)
                {
                    Weapon1.gameObject.SetActive(false);
                }
                if (Weapon2)
                {
                    Weapon2.gameObject.SetActive(false);
                }
                if (Weapon3)
                {
                    Weapon3.gameObject.SetActive(false);
                }
                BuyView.SetActive(false);
                BuyMenu.SetActive(true);
                TweenScale1.delay = 0;
                TweenScale2.delay = TweenScale1.duration;
                TweenScale1.PlayForward();
                TweenScale2.PlayForward();

                break;
            // Cases 1 to 3 stop any spinning animator, show the chosen variant with its name and
            // price and hide the others; if that variant is unassigned, the panel deactivates
            // itself.
            case 1:
                if (LastAnimator)
                {
                    LastAnimator.SetBool("Rotate", false);
                    LastAnimator = null;
                }
                BuyView.SetActive(true);
                if (BuyMenu)
                {
                    BuyMenu.SetActive(false);
                }
                if (Weapon1)
                {
                    Weapon1.gameObject.SetActive(true);
                    Name.text = Weapon1.name;
                    TweenScale1.delay = 0;
                    TweenScale2.delay = TweenScale1.duration;
                    TweenScale1.PlayForward();
                    TweenScale2.PlayForward();
                }
                else
                    gameObject.SetActive(false);
                if (Weapon2)
                {
                    Weapon2.gameObject.SetActive(false);
                }
                if (Weapon3)
                {
                    Weapon3.gameObject.SetActive(false);
                }
                KeyItem = 1;
                PriceGun = Price1;
                Price.text = Price1.ToString() + "$";
                break;
            case 2:
                if (LastAnimator)
                {
                    LastAnimator.SetBool("Rotate", false);
                    LastAnimator = null;
                }
                BuyView.SetActive(true);
                if (BuyMenu)
                {
                    BuyMenu.SetActive(false);
                }
                if (Weapon1)
                {
                    Weapon1.gameObject.SetActive(false);
                }
                if (Weapon2)
                {
                    Name.text = Weapon2.name;
                    Weapon2.gameObject.SetActive(true);
                    TweenScale1.delay = 0;
                    TweenScale2.delay = TweenScale1.duration;
                    TweenScale1.PlayForward();
                    TweenScale2.PlayForward();
                }
                else
                    gameObject.SetActive(false);
                if (Weapon3)
                {
                    Weapon3.gameObject.SetActive(false);
                }
                KeyItem = 2;
                PriceGun = Price2;
                Price.text = Price2.ToString() + "$";
                break;
            case 3:
                if (LastAnimator)
                {
                    LastAnimator.SetBool("Rotate", false);
                    LastAnimator = null;
                }
                BuyView.SetActive(true);
                if (BuyMenu)
                {
                    BuyMenu.SetActive(false);
                }
                if (Weapon1)
                {
                    Weapon1.gameObject.SetActive(false);
                }
                if (Weapon2)
                {
                    Weapon2.gameObject.SetActive(false);
                }
                if (Weapon3)
                {
                    Weapon3.gameObject.SetActive(true);
                    Name.text = Weapon3.name;
                    TweenScale1.delay = 0;
                    TweenScale2.delay = TweenScale1.duration;
                    TweenScale1.PlayForward();
                    TweenScale2.PlayForward();
                }
                else 
                    gameObject.SetActive(false);
                KeyItem = 3;
                PriceGun = Price3;
                Price.text = Price3.ToString() + "$";
                break;
        }
        // Runs for every argument, including values outside 0 to 3 that skip the switch; after
        // case 0, Name.text still holds the previous variant's name.
        if (PlayerPrefs.HasKey(Name.text))
        {
            ButtonBuyGO.SetActive(false);
        }
        else
            ButtonBuyGO.SetActive(true);

    }

}
