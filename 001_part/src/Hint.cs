/*
 * A randomly chosen tip popup that links to a shop page. On enable it claims the Android back
 * button, slides in, picks a hint id, and then fills the icon, text and button label for that id.
 * The id also picks the ShopType the button opens. Ids 0 to 4 are upgrade tips offered only while
 * that upgrade is not maxed, while ids 5 to 14 are always offered. Closing slides it out, clears
 * Control.hintShow, may reopen the camera clip and destroys the object.
 */
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Hint : VALVIVEXMenu
{
    public VALVIVEXSprite sprite;
    public fgSpriteTextMesh textDescription;
    public TextMesh textButton;
    public BGMultiply bgm;
    public VALVIVEXMenuItem close_ui;
    /// <summary>
    /// False until Update has pushed spriteName to the sprite. It starts false, so the icon chosen
    /// in SetPopup appears on the first Update.
    /// </summary>
    protected bool init;
    protected string spriteName;
    protected int id;
    protected ShopType shopId;
    /// <summary>
    /// Set only by the exit button; it decides whether AfterDisappear reopens the camera clip.
    /// </summary>
    protected bool exitHint;

    public virtual void OnEnable()
    {
        // Makes close_ui the Android back target; OnDisappear resets status to 0.
        BackAndroidButtCtrl.status = 9;
        BackAndroidButtCtrl.buttToBack = close_ui;
        Control.hintShow = true;
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add("y", 0);
        hash.Add("time", 0.5f);
        // ignoretimescale keeps the slide moving even if the game's time scale is zero.
        hash.Add("ignoretimescale", true);
        iTween.MoveTo(gameObject, hash);
        // RandomHint must run before SetPopup, which reads the chosen id.
        RandomHint();
        SetPopup();
        bgm.FadeIn(0f, 0.3f, 1f);
    }

    public virtual void OnDisappear()
    {
        BackAndroidButtCtrl.status = 0;
        bgm.FadeOut();
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add("y", 6);
        hash.Add("time", 0.5f);
        hash.Add("ignoretimescale", true);
        // Destruction waits for the slide-out, since iTween calls AfterDisappear by name when it
        // ends.
        hash.Add("oncomplete", "AfterDisappear");
        iTween.MoveTo(gameObject, hash);
    }

    public virtual void AfterDisappear()
    {
        Control.hintShow = false;
        // The camera clip closed in SetPopup reopens only when the hint was dismissed with its
        // exit button and the friend count is above zero. Going to the shop leaves it closed.
        if (exitHint && LeaderBoardButtManager.instance.numOfFriend > 0)
            Clip.instance.OpenCam();

        Destroy(gameObject);
    }

    public virtual void Update()
    {
        if (!init)
        {
            init = true;
            sprite.displayFrame(spriteName);
        }
    }

    /// <summary>
    /// Any value is coerced to a string. Resetting init makes the next Update display the new
    /// frame.
    /// </summary>
    public virtual void SetSprite(object str)
    {
        init = false;
        object frameName = str;
        if (!(str is string))
            frameName = Boo.Lang.Runtime.RuntimeServices.Coerce(frameName, typeof(string));

        spriteName = (string)frameName;
    }

    public virtual void SetDescription(string str)
    {
        textDescription.Text = str;
    }

    /// <summary>
    /// Builds the candidate pool: ids 5 to 14 always, plus one of 0 to 4 for each upgrade that is
    /// not at max. For example, with hearts and power maxed the pool holds 13 ids, each drawn with
    /// chance 1/13.
    /// </summary>
    public virtual void RandomHint()
    {
        ArrayList list = new ArrayList();
        list.Add(5);
        list.Add(6);
        list.Add(7);
        list.Add(8);
        list.Add(9);
        list.Add(10);
        list.Add(11);
        list.Add(12);
        list.Add(13);
        list.Add(14);

        if (!UserData.instance.IsHeartMax())
        {
            list.Add(0);
        }

        if (!UserData.instance.IsSlotMax())
        {
            list.Add(1);
        }

        if (!UserData.instance.IsPowerMax())
        {
            list.Add(2);
        }

        if (!UserData.instance.IsDelayMax())
        {
            list.Add(3);
        }

        if (!UserData.instance.IsShieldMax())
        {
            list.Add(4);
        }

        // Random.Range with ints excludes the upper bound, so the index spans the list exactly.
        int index = Random.Range(0, list.Count);
        id = RuntimeServices.UnboxInt32(list[index]);
    }

    /// <summary>
    /// Closes the camera clip while the hint is shown.
    /// </summary>
    public virtual void SetPopup()
    {
        Clip.instance.CloseCam();
        GetHintSprite(id);
        textDescription.Text = GetHintText(id);
        SetTextButton(id);
    }

    /// <summary>
    /// Ids 0 and 5, 4 and 13, 10 and 11, and 12 and 14 share icons. An id outside 0 to 14 leaves
    /// spriteName unchanged.
    /// </summary>
    public virtual void GetHintSprite(int _id)
    {
        if (_id == 0)
        {
            spriteName = "shop_icon_heart.png";
        }
        else if (_id == 1)
        {
            spriteName = "icon_slot.png";
        }
        else if (_id == 2)
        {
            spriteName = "icon_power.png";
        }
        else if (_id == 3)
        {
            spriteName = "icon_moretime.png";
        }
        else if (_id == 4)
        {
            spriteName = "shop_icon_shield.png";
        }
        else if (_id == 5)
        {
            spriteName = "shop_icon_heart.png";
        }
        else if (_id == 6)
        {
            spriteName = "shop_icon_bomb.png";
        }
        else if (_id == 7)
        {
            spriteName = "shop_icon_poison.png";
        }
        else if (_id == 8)
        {
            spriteName = "shop_icon_thunder.png";
        }
        else if (_id == 9)
        {
            spriteName = "icon_slow.png";
        }
        else if (_id == 10)
        {
            spriteName = "shop_icon_money_0001.png";
        }
        else if (_id == 11)
        {
            spriteName = "shop_icon_money_0001.png";
        }
        else if (_id == 12)
        {
            spriteName = "shop_icon_ball_0000.png";
        }
        else if (_id == 13)
        {
            spriteName = "shop_icon_shield.png";
        }
        else if (_id == 14)
        {
            spriteName = "shop_icon_ball_0000.png";
        }
    }

    /// <summary>
    /// Returns the tip for each id from 0 to 14; any other id yields null.
    /// </summary>
    public virtual string GetHintText(int _id)
    {
        if (_id != 0)
        {
            if (_id != 1)
            {
                if (_id != 2)
                {
                    if (_id != 3)
                    {
                        if (_id != 4)
                        {
                            if (_id != 5)
                            {
                                if (_id != 6)
                                {
                                    if (_id != 7)
                                    {
                                        if (_id != 8)
                                        {
                                            if (_id != 9)
                                            {
                                                if (_id != 10)
                                                {
                                                    if (_id != 11)
                                                    {
                                                        if (_id != 12)
                                                        {
                                                            if (_id != 13)
                                                            {
                                                                return _id != 14
                                                                           ? null
                                                                           : "YOU CAN FURTHER ENHANCE THE BALL WITH POWERFUL ABILITIES AND UPGRADES";
                                                            }

                                                            return "YOU CAN CHANGE YOUR SHIELD LOOK IN SHOP DECORATE SCREEN.";
                                                        }

                                                        return "DECORATE YOUR SHIELD AND YOUR SOCCER BALL WITH STYLES.";
                                                    }

                                                    return "DID YOU KNOW THAT YOU CAN EARN FREE COINS? IT'S EASY!";
                                                }

                                                return "YOU CAN GET MORE COINS IN THE SHOP. TRUST ME, IT'S NEVER ENOUGH.";
                                            }

                                            return "WHEN THINGS ARE TOO FAST FOR YOU, USE TIMER ITEM TO SLOW ENEMIES' MOVEMENT.";
                                        }

                                        return "USE LIGHTNING STORM TO WEAKEN ENEMIES.";
                                    }

                                    return "POISON CLOUD CAN POISON ALL ENEMIES (EXCEPT SNEEZERS OF COURSE).";
                                }

                                return "USE C4 TO ATTACK ENEMIES IN FRONT OF YOU";
                            }

                            return "USE FIRST AID KIT TO KEEP YOU ALIVE. YOU CAN STOCK UP BEFORE THE FIGHT.";
                        }

                        return
                            "SHIELD HAS COOLDOWN WHEN USED, UPGRADE SHIELD TO DECREASE ITS COOLDOWN.";
                    }

                    return
                        "KICK\'S DELAY CAN BE FATAL IF YOU MISS. UPGRADE KICK DELAY TO INCREASE RESPONSE TIME BETWEEN KICKS.";
                }

                return
                    "WHEN YOU CAN\'T KILL ENEMY IN A FEW HITS, UPGRADE KICK POWER TO MAKE YOUR LIFE EASIER.";
            }

            return "UPGRADE AN ADDITIONAL POWER SLOT TO STOCK UP POWERFUL POWERS.";
        }

        return "BUY A LIFE UPGRADE TO SURVIVE LONGER.";
    }

    /// <summary>
    /// Ids 0 to 4 open player upgrades, 5 to 9 items, 10 and 11 coins, 12 ball decoration, 13
    /// shield decoration, and 14 ball power. Any other id leaves shopId and the label as they were.
    /// </summary>
    public virtual void SetTextButton(int _id)
    {
        switch (_id)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                shopId = ShopType.PLAYERUPGRADE;
                textButton.text = "UPGRADE NOW";
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                shopId = ShopType.ITEM;
                textButton.text = "GET ITEMS";
                break;
            default:
            {
                if (_id == 10)
                {
                    shopId = ShopType.COIN;
                    textButton.text = "GET MORE COINS";
                }
                else if (_id == 11)
                {
                    shopId = ShopType.COIN;
                    textButton.text = "GET FREE COINS";
                }
                else if (_id == 12)
                {
                    shopId = ShopType.BALLDEC;
                    textButton.text = "CHANGE BALL NOW";
                }
                else if (_id == 13)
                {
                    shopId = ShopType.SHIELDDEC;
                    textButton.text = "CHANGE SHIELD NOW";
                }
                else if (_id == 14)
                {
                    shopId = ShopType.BALLPOWER;
                    textButton.text = "UPGRADE NOW";
                }

                break;
            }
        }
    }

    /// <summary>
    /// Opens the shop page chosen for this hint. exitHint stays false, so AfterDisappear does not
    /// reopen the camera.
    /// </summary>
    public virtual void GoToTabbed()
    {
        Control.ChangeState(GameState.SHOP);
        TitleMenuNotification.instance.gameObject.SetActive(true);
        ShopNotification.instance.OnAppearWithShop(shopId);
        OnDisappear();
    }

    public virtual void ExitHintTabbed()
    {
        exitHint = true;
        OnDisappear();
    }
}
