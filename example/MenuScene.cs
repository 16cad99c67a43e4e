/*
 * Builds the main menu. It makes a title and a main screen with a swipeable row of three level
 * buttons, Start, Shop, link buttons and Rate. A shop screen holds one buy row per booster, and
 * the loading, not-enough-gold and rating panels start hidden. MenuManager is created early and
 * its fields are filled as each piece is made; buttons call its methods or switch screens
 * directly. Text styles, a resizer, a cheat button and the link display object come last, and one
 * styling step depends on how many children the main screen has by then.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "Menu" scene as its scene file would hold it.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        Transform canvas = Make.Ui("Canvas", null).transform;
        // The title sits at y 300; the main panel sits at y -100, and its sizeDelta shrinks it by
        // 200 on y.
        GameObject top = Make.Ui("PanelTop", canvas, "Escape the building", true, 0, 300);
        GameObject main = Make.Ui("PanelMain", canvas, null, true, 0, -100);
        ((RectTransform)main.transform).sizeDelta = new Vector2(0, -200);
        GameObject mainScreen = Make.Ui("MainScreen", main.transform);
        // The shop screen starts hidden; the Shop and Back buttons below swap which of the two
        // screens is active.
        GameObject shopScreen = Make.Ui("ShopScreen", main.transform, null, false);

        MenuManager menu = Make.Obj("MenuManager", null).AddComponent<MenuManager>();
        menu.screens = new[] { mainScreen, shopScreen };
        menu.loadingPanel = Make.Ui("LoadingPanel", canvas, "Loading panel", false);
        // The animation text starts empty and holds three frames of growing dots.
        LoadingAnim anim = Make.Ui("LoadingText", menu.loadingPanel.transform, "").AddComponent<LoadingAnim>();
        anim.texts = new[] { "Loading.", "Loading..", "Loading..." };
        menu.noMoneyPanel = Make.Ui("NoMoneyPanel", canvas, "Not enough gold", false);
        Make.Btn("NoMoneyClose", menu.noMoneyPanel.transform, "Close", () => menu.noMoneyPanel.SetActive(false));
        // Two gold labels, one per screen; index 0 is the main screen's, which is styled near the
        // end.
        menu.totalMoneys = new[] { Make.Ui("GoldMain", mainScreen.transform, "").GetComponent<Text>(), Make.Ui("GoldShop", shopScreen.transform, "").GetComponent<Text>() };

        GameObject levelPanel = Make.Ui("LevelPanel", mainScreen.transform);
        SwipePanelLevel swipe = levelPanel.AddComponent<SwipePanelLevel>();
        // Swiping is switched on while a pointer is down on the panel and off when it lifts.
        swipe.speed = 10;
        swipe.leftBorderX = -400;
        Make.Pointer(levelPanel, () => swipe.SetActiveSwipe(true), () => swipe.SetActiveSwipe(false));
        menu.levelButtons = new Button[3];
        menu.levelLocks = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // level copies i + 1 so each lambda keeps its own number; the buttons sit at x -200, 0
            // and 200, and each has an active locked label as a child.
            int level = i + 1;
            menu.levelButtons[i] = Make.Btn("Level" + level, levelPanel.transform, "Level " + level, () => menu.SelectLevel(level), i * 200 - 200, 0);
            menu.levelLocks[i] = Make.Ui("Lock" + level, menu.levelButtons[i].transform, "locked");
        }
        Make.Btn("Start", mainScreen.transform, "Start", menu.StartGame);
        Make.Btn("Shop", mainScreen.transform, "Shop", () => { shopScreen.SetActive(true); mainScreen.SetActive(false); });
        Make.Btn("Back", shopScreen.transform, "Back", () => { mainScreen.SetActive(true); shopScreen.SetActive(false); });

        string[] boosters = { "SpeedUp", "Invisible", "Silent", "Invincible" };
        // The buy actions, names and costs are index aligned: SpeedUp 100, Invisible 150, Silent
        // 200, Invincible 250 gold.
        Action[] buy = { menu.BuySpeedUp, menu.BuyInvisible, menu.BuySilent, menu.BuyInvincible };
        menu.boosterCosts = new[] { 100, 150, 200, 250 };
        menu.itemsBuy = new GameObject[4];
        menu.itemsOwned = new GameObject[4];
        menu.itemCosts = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Each booster gets an empty cost text, a buy button and an owned label, all active at
            // start.
            menu.itemCosts[i] = Make.Ui("Cost" + boosters[i], shopScreen.transform, "").GetComponent<Text>();
            menu.itemsBuy[i] = Make.Btn("Buy" + boosters[i], shopScreen.transform, "Buy " + boosters[i], buy[i]).gameObject;
            menu.itemsOwned[i] = Make.Ui("Owned" + boosters[i], shopScreen.transform, boosters[i] + " owned");
        }

        GameObject links = Make.Ui("Links", mainScreen.transform, null, true, 0, -300);
        // The four link buttons sit at y -300 in a row at x -300, -100, 100 and 300.
        BtnUrl policy = Make.Ui("Policy", links.transform, "Privacy policy", true, -300, 0).AddComponent<BtnUrl>();
        policy.gameObject.AddComponent<Button>().onClick.AddListener(policy.OpenPolicy);
        BtnUrl store = Make.Ui("Store", links.transform, "Rate on the store", true, -100, 0).AddComponent<BtnUrl>();
        store.gameObject.AddComponent<Button>().onClick.AddListener(store.OpenGameURL);
        BtnUrl more = Make.Ui("MoreGames", links.transform, "More games", true, 100, 0).AddComponent<BtnUrl>();
        // The private isMoreGames flag is set by reflection before wiring; the store and
        // more-games buttons both call OpenGameURL, and this flag is the only setting that differs
        // between them.
        Make.Field(more, "isMoreGames", true);
        more.gameObject.AddComponent<Button>().onClick.AddListener(more.OpenGameURL);
        ButtonYouTube youTube = Make.Ui("YouTube", links.transform, "YouTube", true, 300, 0).AddComponent<ButtonYouTube>();
        youTube.gameObject.AddComponent<Button>().onClick.AddListener(youTube.OpenUrlYouTube);

        GameObject ratePanel = Make.Ui("RatePanel", canvas, "Rate this game", false);
        RateAs rate = ratePanel.AddComponent<RateAs>();
        rate.starsOn = new GameObject[5];
        rate.starsOff = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            int n = i + 1;
            // n copies i + 1 for the rating lambda. The star button gets null text, so it has no
            // Text of its own; its lit child starts hidden and its unlit child is shown.
            Button star = Make.Btn("Star" + n, ratePanel.transform, null, () => rate.RateAsButton(n));
            rate.starsOn[i] = Make.Ui("StarOn" + n, star.transform, "star " + n + " lit", false);
            rate.starsOff[i] = Make.Ui("StarOff" + n, star.transform, "star " + n + " out");
        }
        Make.Btn("RateClose", ratePanel.transform, "Close", () => ratePanel.SetActive(false));
        Make.Btn("Rate", mainScreen.transform, "Rate us", () => ratePanel.SetActive(true));

        TextStylesBase styles = Make.Obj("TextStylesBase", null).AddComponent<TextStylesBase>();
        // One style per type; options left unset in each take their default values.
        styles.styles = new[]
        {
            new TStyle { type = TextStyleType.Title, textSize = 48, textColor = new Color(1, 0.8f, 0), shadowOffset = new Vector2(2, -2), useOutline = false },
            new TStyle { type = TextStyleType.Button, textSize = 28, textColor = new Color(1, 1, 1), useShadow = false, outlineOffset = new Vector2(1, 1) },
            new TStyle { type = TextStyleType.Label, textSize = 20, textColor = new Color(0.9f, 0.9f, 0.9f), useShadow = false, useOutline = false },
        };
        top.AddComponent<TextStyle>().type = TextStyleType.Title;
        // By this point the main screen's children are GoldMain, LevelPanel, Start, Shop, Links
        // and the Rate us button, so the last child, Rate us, gets the Button style.
        mainScreen.transform.GetChild(mainScreen.transform.childCount - 1).gameObject.AddComponent<TextStyle>().type = TextStyleType.Button;
        // Outline is added before the TextStyle on the main gold label.
        menu.totalMoneys[0].gameObject.AddComponent<Outline>();
        menu.totalMoneys[0].gameObject.AddComponent<TextStyle>().type = TextStyleType.Label;

        Resizer resizer = Make.Obj("Resizer", null).AddComponent<Resizer>();
        resizer.btn = new[] { policy.gameObject, store.gameObject, more.gameObject, youTube.gameObject };

        CheatActivator cheats = Make.Obj("CheatActivator", null).AddComponent<CheatActivator>();
        // The cheat button is made directly on the canvas and adds 1000 to the menu's gold.
        cheats.cheats = new[] { Make.Btn("CheatGold", canvas, "cheat: +1000 gold", () => menu.money += 1000).gameObject, null };

        GBNHZShowButtons show = Make.Obj("GBNHZShowButtons", null).AddComponent<GBNHZShowButtons>();
        show.youtubeButtons = new[] { youTube.gameObject };
        show.crosspromoButtons = new[] { more.gameObject };
        // An empty array is given for reward buttons.
        show.rewardButtons = new GameObject[0];
        show.policyButton = policy.gameObject;

        // showTopPanel is turned off for this menu.
        Make.Obj("MainMenuView", null).AddComponent<MainMenuView>().showTopPanel = false;
    }
}
