/*
 * Tests the menu scene: loading, gold, level locks, the shop's booster states and purchases, and
 * the saved MenuWindowN choosing the first screen. They also cover level choice saving Level, the
 * store, policy and rating links chosen by --company, and layout and text styling. Play.Start
 * opens the menu with command-line style options, and PlayerPrefs changed afterwards show only
 * after Play.Reload. Links are checked through the printed [url] lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensWithLoadingGoldLocksAndBoosterStates()
    {
        Play.Start();
        Assert.Contains("LoadingPanel: Loading panel", Play.Show());
        Play.Do("wait 1.5");
        string screen = Play.Show();
        Assert.DoesNotContain("LoadingPanel", screen);
        Assert.Contains("GoldMain: 0", screen);
        // With no progress saved only level 1 is open; levels 2 and 3 show locks and can't be
        // pressed.
        Assert.True(Play.Get<Button>("Level1").interactable);
        Assert.False(Play.Get<Button>("Level2").interactable);
        Assert.False(Play.Get<Button>("Level3").interactable);
        Assert.Contains("Lock2: locked", screen);
        Assert.Contains("Lock3: locked", screen);
        Assert.DoesNotContain("Lock1", screen);
        Assert.DoesNotContain("ShopScreen", screen);

        PlayerPrefs.SetInt("silent", 1);
        PlayerPrefs.SetInt("Gold", 40);
        Play.Reload();
        screen = Play.Do("click Shop", "screen");
        Assert.Contains("GoldShop: 40", screen);
        // An owned booster shows an owned label in place of its buy button; here silent is owned
        // and speedUp is not.
        Assert.Contains("CostSpeedUp: 100", screen);
        Assert.Contains("CostInvincible: 250", screen);
        Assert.Contains("BuySpeedUp: Buy SpeedUp", screen);
        Assert.Contains("OwnedSilent: Silent owned", screen);
        Assert.DoesNotContain("BuySilent", screen);
        Assert.DoesNotContain("OwnedSpeedUp", screen);
    }

    [Fact]
    public void MenuWindowChoosesTheScreen()
    {
        Play.Start();
        PlayerPrefs.SetInt("MenuWindowN", 2);
        // MenuWindowN 2 opens the shop on load and sends the Shop event, while 1 opens the main
        // screen.
        string output = Play.Reload() + Play.Do("wait 1.5", "screen");
        Assert.Contains("[event] Shop", output);
        Assert.Contains("BuySpeedUp", output);
        Assert.Null(Play.Obj("MainScreen"));

        PlayerPrefs.SetInt("MenuWindowN", 1);
        output = Play.Reload() + Play.Do("wait 1.5", "screen");
        Assert.DoesNotContain("[event] Shop", output);
        Assert.NotNull(Play.Obj("MainScreen"));
        Assert.Null(Play.Obj("ShopScreen"));
    }

    [Fact]
    public void PlaySavesTheLevelAndLoadsTheGame()
    {
        Play.Start();
        PlayerPrefs.SetInt("Level", 3);
        // Choosing a level overwrites the saved Level at once, turning 3 into 1; clicking the
        // locked Level2 changes nothing.
        Play.Do("wait 1.5", "click Level1");
        Assert.Equal(1, PlayerPrefs.GetInt("Level", 0));
        Assert.Contains("Level2 is not interactable", Play.Do("click Level2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level", 0));
        Play.Do("click Start");
        Assert.Equal("Game", Engine.sceneName);
        Assert.Contains("[event] Start Level 1", Play.Do("wait 0.1"));
    }

    [Fact]
    public void BuyingSpendsGoldAndMarksOwnedOnlyWithEnoughGold()
    {
        Play.Start();
        PlayerPrefs.SetInt("Gold", 300);
        Play.Reload();
        string output = Play.Do("wait 1.5", "click Shop", "click BuySpeedUp", "click BuyInvisible");
        Assert.Contains("[ad] buyitem", output);
        Assert.Contains("[event] Buy Booster: speedUp", output);
        Assert.Contains("[event] Buy Booster: invisible", output);
        // With 300 gold and speedUp at 100, invisible costs 150: 300 - 100 - 150 = 50.
        Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("speedUp"));
        Assert.Equal(1, PlayerPrefs.GetInt("invisible"));
        string screen = Play.Show();
        Assert.Contains("GoldShop: 50", screen);
        Assert.Contains("OwnedSpeedUp: SpeedUp owned", screen);
        Assert.DoesNotContain("BuyInvisible", screen);

        // Silent costs more than the 50 left, so nothing is bought, the gold stays and the
        // no-money panel opens.
        output = Play.Do("click BuySilent");
        Assert.DoesNotContain("buyitem", output);
        Assert.Equal(0, PlayerPrefs.GetInt("silent"));
        Assert.Equal(50, PlayerPrefs.GetInt("Gold"));
        Assert.Contains("NoMoneyPanel: Not enough gold", Play.Show());
        Assert.Contains("BuySilent", Play.Show());
    }

    [Fact]
    public void PrivacyPolicyTakesTheSdkUrlFromTenCharacters()
    {
        Play.Start("--company", "Dorsatix", "--policy", "https://policy.example/p");
        // A long SDK policy url is opened as is. With "short", a known company's own policy page
        // is used instead, while an unknown company still opens "short"; the newline pins the end
        // of the url.
        Assert.Contains("[url] https://policy.example/p", Play.Do("click Policy"));
        Play.Start("--company", "Dorsatix", "--policy", "short");
        Assert.Contains("[url] https://publisher01.example/privacy-policy", Play.Do("click Policy"));
        Play.Start("--company", "Nobody Known", "--policy", "short");
        Assert.Contains("[url] short\n", Play.Do("click Policy"));
    }

    [Fact]
    public void StoreAndMoreGamesFollowTheCompany()
    {
        Play.Start("--company", "Sydavel", "--bundle", "com.example.escape");
        string output = Play.Do("click Store", "click MoreGames", "click YouTube");
        Assert.Contains("[url] market://details?id=com.example.escape", output);
        // One company gets a Google Play market link and developer page, while another gets Amazon
        // links instead.
        Assert.Contains("[url] https://play.google.com/store/apps/developer?id=Publisher02", output);
        Assert.Contains("[url] https://www.youtube.com/channel/", output);
        Play.Start("--company", "ValnoNix", "--bundle", "com.example.escape");
        output = Play.Do("click Store", "click MoreGames");
        Assert.Contains("[url] http://www.amazon.com/gp/mas/dl/android?p=com.example.escape", output);
        Assert.Contains("[url] http://www.amazon.com/s/ref=bl_sr_mobile-apps", output);
        Play.Start("--company", "Melvevan");
        Assert.Contains("[url] https://play.google.com/store/apps/developer?id=Publisher14", Play.Do("click MoreGames"));
        Play.Start("--company", "Nobody Known");
        // An unknown company has no more-games page, so an empty url is opened.
        Assert.Contains("[url] \n", Play.Do("click MoreGames"));
    }

    [Fact]
    public void RatingLightsStarsAndSendsLowScoresToMail()
    {
        Play.Start("--company", "Fenvivo", "--product", "Escape", "--bundle", "com.example.escape");
        string output = Play.Do("wait 1.5", "click Rate", "click Star2");
        // Star 2 lights stars 1 and 2 and sends a mail with the product as subject and the score
        // in the body; star 4 opens the store page.
        Assert.Contains("[url] mailto:contact@publisher03.example?subject=Escape&body=I rate this game at 2", output);
        string screen = Play.Show();
        Assert.Contains("StarOn1: star 1 lit", screen);
        Assert.Contains("StarOn2: star 2 lit", screen);
        Assert.Contains("StarOff3: star 3 out", screen);
        Assert.Contains("[url] market://details?id=com.example.escape", Play.Do("click Star4"));
        Assert.Contains("StarOn4: star 4 lit", Play.Show());
        // Closing and reopening the rating panel puts every star out.
        Play.Do("click RateClose", "click Rate");
        screen = Play.Show();
        Assert.DoesNotContain("lit", screen);
        Assert.Contains("StarOff1: star 1 out", screen);

        Play.Start("--company", "Amazing Games", "--bundle", "com.example.escape");
        // For this company even one star goes to the Amazon store page rather than to mail.
        Assert.Contains("[url] http://www.amazon.com/gp/mas/dl/android?p=com.example.escape", Play.Do("click Rate", "click Star1"));
    }

    [Fact]
    public void MenuHelpersLayOutAndStyleTheScreen()
    {
        Play.Start();
        Assert.Null(Play.Obj("PanelTop"));
        Assert.Equal(Vector3.zero, Play.Obj("PanelMain").transform.localPosition);
        Assert.Equal(Vector2.zero, ((RectTransform)Play.Obj("PanelMain").transform).sizeDelta);
        Assert.Null(Play.Obj("CheatGold"));

        Text title = Play.Get<Text>("Rate");
        // The Rate title gets size 28 and an Outline, while the gold counter gets size 20 with
        // neither Outline nor Shadow.
        Assert.Equal(28, title.fontSize);
        Assert.NotNull(title.GetComponent<Outline>());
        Text gold = Play.Get<Text>("GoldMain");
        Assert.Equal(20, gold.fontSize);
        Assert.Null(gold.GetComponent<Outline>());
        Assert.Null(gold.GetComponent<Shadow>());

        // With time stopped the loading text still changes within 0.6 s, so its animation does not
        // depend on scaled time.
        Time.timeScale = 0;
        string first = Play.Get<Text>("LoadingText").text;
        Play.Do("wait 0.6");
        Assert.NotEqual(first, Play.Get<Text>("LoadingText").text);
        Time.timeScale = 1;

        Assert.Equal(-400f, Play.Obj("Policy").transform.position.x, 2);
        Screen.width = 960;
        Play.Do("key U");
        // Setting the width to 960 and pressing U moves Policy from -400 to -300, so its place
        // follows Screen.width.
        Assert.Equal(-300f, Play.Obj("Policy").transform.position.x, 2);

        Play.Do("wait 1.5", "drag LevelPanel 200 0");
        float x = Play.Obj("LevelPanel").transform.position.x;
        // A 200 drag leaves the panel between x 100 and 200; a 2000 drag is clamped at half the
        // screen width, 960 / 2 = 480.
        Assert.InRange(x, 100, 200);
        Play.Do("drag LevelPanel 2000 0");
        Assert.Equal(Screen.width / 2, Play.Obj("LevelPanel").transform.position.x, 2);
    }
}
