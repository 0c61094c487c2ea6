/*
 * Drives the menu scene through the Play base, which starts each test on a freshly started menu
 * with an emptied PlayerPrefs file and the console captured as the log. Do plays actions and
 * returns the screen text. The assertions read that text, the log, PlayerPrefs or scene objects
 * found through Host. Several tests call Session.Start again partway through to check that cash
 * and unlocks come back from the PlayerPrefs file, which only the Play constructor clears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SignInShowsTheListsOrRetriesAfterAFailure()
    {
        // The sign-in button is on the first screen and is gone one second later, with both list
        // buttons shown, so sign-in happens without a tap shortly after the menu starts.
        Assert.Contains("[SignIn", Session.Screen());
        var screen = Do("wait 1");
        Assert.DoesNotContain("[SignIn", screen);
        Assert.Contains("[Achievements: Achievements] [Leaderboard: Leaderboard]", screen);

        // The scene is rebuilt by hand here rather than with Session.Start, so SignIn can be
        // called before any step has run. The expected failure relies on Activate not having run
        // since the reset.
        Host.Reset();
        Scenes.Register();
        Host.Load(0);
        Find<GooglePlayServicesFunction>().SignIn();   // before Start has activated Play Games
        screen = Session.Screen();
        Assert.Contains("Popup: Google Play Sign In Failed", screen);
        Assert.Contains("[SignIn", screen);
        // Tapping SignIn again after the failure signs in and shows a popup, and 2.5 seconds later
        // that popup has closed.
        screen = Do("wait 0.5", "tap SignIn");
        Assert.Contains("[Achievements", screen);
        Assert.DoesNotContain("[SignIn", screen);
        Assert.Contains("Popup", screen);
        Assert.DoesNotContain("Popup", Do("wait 2.5"));
    }

    [Fact]
    public void ListsAreShown()
    {
        Do("wait 1", "tap Achievements", "tap Leaderboard");
        // The log holds everything written to the console, so these lines are the Play Games
        // stub's own prints for the two list calls.
        Assert.Contains("showing the achievements", log.ToString());
        Assert.Contains("showing the leaderboard", log.ToString());
    }

    [Fact]
    public void CreditsShowFor20Seconds()
    {
        // Credits take the place of the Info button and leave after the wait of 20 seconds,
        // bringing the button back.
        var screen = Do("tap Info");
        Assert.Contains("Credits: Made by", screen);
        Assert.DoesNotContain("[Info", screen);
        screen = Do("wait 20");
        Assert.DoesNotContain("Credits", screen);
        Assert.Contains("[Info", screen);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Do("tap Rate");
        Assert.Contains("Opening market://details?id=com.Norsano.Skiiii", log.ToString());
    }

    [Fact]
    public void CashIsStoredAcrossStarts()
    {
        Assert.Contains("Cash: 0", Session.Screen());
        // SetInt writes the file at once, and Session.Start restarts the menu, which reads Cash
        // 250 from it.
        PlayerPrefs.SetInt("Cash", 250);
        Session.Start();
        Assert.Contains("Cash: 250", Session.Screen());
    }

    [Fact]
    public void CharactersWrapAndShowTheirCosts()
    {
        // Previous from the first character wraps round to the last one, Robo, which is locked and
        // shows its cash price of 300 and paid price instead of Play. The wait of 5 seconds lets
        // the camera reach it, between x 19 and 20.
        var screen = Do("tap Previous", "wait 5");
        Assert.Contains("CharName: Robo", screen);
        Assert.Contains("[BuyWithCash: 300] [Pay: pay $2]", screen);
        Assert.DoesNotContain("[Play", screen);
        Assert.InRange(Find<Camera>().transform.position.x, 19, 20);
        screen = Do("tap Next");
        Assert.Contains("CharName: SkiGuy", screen);
        Assert.Contains("[Play: Play]", screen);
        Assert.DoesNotContain("[BuyWithCash", screen);
    }

    [Fact]
    public void BuyWithCashUnlocksForGoodOrFails()
    {
        PlayerPrefs.SetInt("Cash", 150);
        // The next character costs 100 in cash, as the Pay test's screen shows, so 150 leaves 50.
        // The unlock also reports achievement 1.
        var screen = Do("tap Next", "tap BuyWithCash");
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Assert.Contains("[Play: Play]", screen);
        Assert.Contains("ACHIEVEMENT_ID_CHARACTER_1", log.ToString());

        var anim = Find<CharacterLoader>().purchaseButtonAnim;
        // The character after that costs more than the remaining 50, so the purchase button's
        // PurchaseFailed bool is raised, cash stays at 50, and the bool drops back within half a
        // second.
        screen = Do("tap Next", "tap BuyWithCash");
        Assert.True(anim.GetBool("PurchaseFailed"));
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Assert.DoesNotContain("[Play", screen);
        Do("wait 0.5");
        Assert.False(anim.GetBool("PurchaseFailed"));

        // After the restart, the first Next still shows Play, so the cash unlock was stored and
        // not only held in memory.
        Session.Start();
        Assert.Contains("[Play", Do("tap Next"));
    }

    [Fact]
    public void PayUnlocksOnlyWhenTheStorePaid()
    {
        // The purchasing stub declines every purchase unless PayNextPurchaseForTest was called
        // first, so the first tap fails with PaymentDeclined and the character stays locked.
        var screen = Do("tap Next", "tap Pay");
        Assert.Contains("Purchase of skiguypro failed: PaymentDeclined", log.ToString());
        Assert.Contains("[BuyWithCash: 100] [Pay: pay $1]", screen);
        Assert.DoesNotContain("[Play", screen);

        UnityEngine.Purchasing.UnityPurchasing.PayNextPurchaseForTest();
        Assert.Contains("[Play", Do("tap Next", "tap Pay"));
        Session.Start();
        Assert.Contains("[Play", Do("tap Previous"));
    }

    [Fact]
    public void PlayStartsTheRunWithTheChosenCharacter()
    {
        PlayerPrefs.SetInt("Cash", 100);
        // Play loads scene 1, stores the chosen character's index 1 as Position, and the skier
        // appears under that character's name.
        Do("tap Next", "tap BuyWithCash", "tap Play");
        Assert.Equal(1, Host.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Position"));
        Assert.Equal("SkiGuyPro", Skier.name);
    }

    [Fact]
    public void MenuModelSpinsInPlace()
    {
        // Within one second the model turns more than 5 degrees about y, while its position stays
        // exactly the same.
        var model = Find<MenuRotation>().transform;
        var at = model.position;
        Do("wait 1");
        Assert.True(model.eulerAngles.y > 5);
        Assert.Equal(at, model.position);
    }

    [Fact]
    public void BackKeyQuitsInBothScenes()
    {
        // The back key quits both from the menu and, after a restart and Play, from the run.
        Do("back");
        Assert.True(Host.Quit);
        Session.Start();
        Do("tap Play", "back");
        Assert.True(Host.Quit);
    }
}
