/*
 * Checks the example scene's behaviour by driving Scene's Build, Frame and Handle and reading what
 * they print. The constructor sends the console to a StringWriter; Printed hands back and empties
 * that buffer, so each assertion sees only the output of the steps since its last call. Most tests
 * build their own scene through Start, which runs the first two frames and sets aside the start-up
 * output. The ad tests turn off every network's fill after starting, so only the ads loaded at
 * start-up remain. Each show then uses one up, and the next click must fall through to another
 * network.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine and ad stand-ins keep static state, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game and its ad manager, in the example's scene, plus the branches they rest on.
/// </summary>
public class GameTests
{
    const string Reward = "Rewarded video completed";
    static readonly string[] AllNetworks = { "unityads", "chartboost", "leadbolt", "admob", "adcolony" };
    readonly StringWriter output = new StringWriter();
    string started;                             //What the scene printed as it started.

    public GameTests()
    {
        // xUnit makes a new instance for each test, so every test gets a fresh writer. All the
        // scene's and stubs' Console.WriteLine calls land in it.
        Console.SetOut(output);
    }

    // Builds the scene and runs two frames: Start, then AdColony's configuration.
    Scene Start(params string[] args)
    {
        Scene scene = Scene.Build(args);
        scene.Frame();
        scene.Frame();
        // The start-up output is kept in started and cleared from the buffer, so later Printed
        // calls return only what came after start-up.
        started = Printed();
        return scene;
    }

    // What was printed since the last call.
    string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>
    /// Regex.Escape makes the part match literally, even when it contains dots, parentheses or a
    /// question mark. Matches are counted without overlap.
    /// </summary>
    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    static void AllFillOff()
    {
        // Ads cached or loaded during start-up stay ready, but no network can fill a new request
        // from here on.
        UnityEngine.Advertisements.Advertisement.fill = false;
        ChartboostSDK.Chartboost.fill = false;
        AppTrackerUnitySDK.AppTrackerAndroid.fill = false;
        GoogleMobileAds.Api.AdRequest.fill = false;
        AdColony.Ads.fill = false;
    }

    [Fact]
    public void TapFlapsOnlyWhileBirdAndGameAreAlive()
    {
        Scene scene = Start();
        Rigidbody2D body = scene.bird.GetComponent<Rigidbody2D>();
        // Starting from a fall of -5, one tap and its frame must give an upward speed of 4, to
        // three decimal places.
        body.velocity = new Vector2(0f, -5f);
        scene.Handle("tap");
        Assert.Equal(new[] { "fly" }, scene.bird.GetComponent<Animator>().triggers);
        Assert.Equal(4f, body.velocity.y, 3);

        // Each of the two flags, set on its own, must block the flap, so the animator keeps its
        // single "fly" trigger.
        scene.gameControl.dead = true;
        scene.Handle("tap");
        scene.gameControl.dead = false;
        scene.bird.isDead = true;
        scene.Handle("tap");
        Assert.Single(scene.bird.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void EnemyHitEndsGameWithEffectAdAndFreeze()
    {
        Scene scene = Start("admob");
        scene.Handle("hit enemy");
        Assert.True(scene.bird.isDead && scene.gameControl.gameOver && scene.gameControl.dead);
        Assert.Equal(new[] { "die", "die" }, scene.bird.GetComponent<Animator>().triggers);
        Assert.True(scene.gameControl.gameoverpanel.activeSelf);
        Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
        // A second enemy hit must not spawn a second effect.
        scene.Handle("hit enemy");
        Assert.Single(Engine.Objects, g => g.name == "HitEffect(Clone)");
        // Counting the frames of both hits, the effect is still there after 32 frames (about 0.53
        // s) and gone after 44 (0.73 s). The interstitial appears between 86 and 98 frames, and
        // time freezes between 146 and 158.
        scene.Handle("wait 0.5");
        Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
        scene.Handle("wait 0.2");
        Assert.Null(GameObject.Find("HitEffect(Clone)"));
        scene.Handle("wait 0.7");
        Assert.DoesNotContain("AdMob: shows", Printed());
        scene.Handle("wait 0.2");
        Assert.Equal(1, Count(Printed(), "AdMob: shows interstitial YOUR_ADMOB_VIDEO_INTERSTITIAL_UNIT_ID"));
        scene.Handle("wait 0.8");
        Assert.Equal(1f, Time.timeScale);
        scene.Handle("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void BirdHitKillsWithSoundAndVibrationButNoGameOver()
    {
        Scene scene = Start("admob");
        // A bird-tagged obstacle kills the bird with sound and vibration. Two seconds later there
        // is still no game over, no panel and no interstitial.
        scene.Handle("hit bird");
        scene.Handle("wait 2");
        string printed = Printed();
        Assert.True(scene.bird.isDead && scene.gameControl.brdcheck);
        Assert.Equal("die", scene.bird.GetComponent<Animator>().triggers.Single());
        Assert.Contains("plays hit", printed);
        Assert.Contains("Handheld: vibrate", printed);
        Assert.False(scene.gameControl.gameOver || scene.gameControl.gameoverpanel.activeSelf);
        Assert.DoesNotContain("AdMob: shows", printed);
    }

    [Fact]
    public void PassingColumnsScoresAndSwitchesTriggerOffOnlyWhenSoundIsIdle()
    {
        Scene scene = Start();
        // Enough frames for the pool to place two columns, which enter the pass queue in the order
        // they were placed.
        scene.Handle("wait 9.1");
        GameObject[] columns = Engine.Objects.Where(g => g.GetComponent<Column>() != null).ToArray();
        scene.Handle("pass");
        Assert.Equal(1, scene.gameControl.score);
        Assert.Contains("plays point", Printed());
        Assert.False(columns[0].GetComponent<BoxCollider2D>().enabled);

        // The hit clip keeps the sound source busy for half a second. The next pass still scores,
        // but it leaves that column's trigger on.
        scene.sound.hitingclip();
        scene.Handle("pass");
        Assert.Equal(2, scene.gameControl.score);
        Assert.True(columns[1].GetComponent<BoxCollider2D>().enabled);
        scene.Handle("wait 9");
        Assert.True(columns[0].GetComponent<BoxCollider2D>().enabled);

        // After the game is over, BirdScored returns early, so a pass no longer adds points.
        scene.Handle("hit enemy");
        scene.Handle("pass");
        Assert.Equal(2, scene.gameControl.score);
    }

    [Fact]
    public void PoolPlacesColumnsRoundRobinUntilGameOverAndSpeedsUp()
    {
        Scene scene = Start();
        GameObject[] columns = Engine.Objects.Where(g => g.GetComponent<Column>() != null).ToArray();
        Assert.Equal(5, columns.Length);
        // Before placement, every column waits at the same spot off screen.
        Assert.All(columns, c => Assert.Equal("(-15.00, -25.00, 0.00)", c.transform.position.ToString()));
        scene.Handle("wait 6.1");
        // After 6.1 s the first two columns in object order are at x = 10 and the other three have
        // not moved.
        Assert.Equal(new[] { true, true, false, false, false }, columns.Select(c => c.transform.position.x == 10f));
        Assert.All(columns.Take(2), c => Assert.InRange(c.transform.position.y, -1f, 3.5f));
        scene.Handle("wait 9");
        Vector3 first = columns[0].transform.position;
        scene.Handle("wait 3");
        Assert.NotEqual(first, columns[0].transform.position);

        // Once the game is over, 62 seconds of frames move no column.
        scene.gameControl.BirdDied();
        Vector3[] before = columns.Select(c => c.transform.position).ToArray();
        scene.Handle("wait 62");
        Assert.Equal(before, columns.Select(c => c.transform.position));
        Assert.Equal(2.8f, scene.pool.spawnRate, 3);
    }

    [Fact]
    public void ManagerStartsEveryNetworkOnceAndHoldsChartboostWhileEnabled()
    {
        Scene scene = Scene.Build("flurryID=key", "chartboost");
        // A second manager added before the first frame must be gone after start-up, leaving each
        // network started exactly once.
        new GameObject("Second").AddComponent<AdsInappManager>();
        scene.Frame();
        scene.Frame();
        string printed = Printed();
        Assert.Null(GameObject.Find("Second"));
        foreach (string started in new[] { "Unity Ads: initialized", "Chartboost: created", "Leadbolt: session started", "AdMob: banner YOUR_ADMOB_BANNER_UNIT_ID shown", "AdColony: configured", "Flurry: session started key" })
        {
            Assert.Equal(1, Count(printed, started));
        }
        // While the manager is disabled, a rewarded video brings no reward. Enabling it again
        // brings the reward back.
        scene.ads.enabled = false;
        scene.ads.showRewardedVideo();
        Assert.DoesNotContain(Reward, Printed());
        scene.ads.enabled = true;
        scene.ads.showRewardedVideo();
        Assert.Contains(Reward, Printed());

        // A scene built without a flurryID prints nothing from Flurry while starting.
        Start();
        Assert.DoesNotContain("Flurry", started);
    }

    [Fact]
    public void InterstitialFallsThroughTheChainUnlessPurchased()
    {
        Scene scene = Start(AllNetworks);
        AllFillOff();
        string[] chain =
        {
            "Unity Ads: shows video",
            "Chartboost: shows interstitial at GameScreen",
            "AdColony: shows ad of zone YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID",
            "AdMob: shows interstitial YOUR_ADMOB_VIDEO_INTERSTITIAL_UNIT_ID",
            "Chartboost: shows interstitial at Default",
            "Leadbolt: shows inapp",
            "AdMob: shows interstitial YOUR_ADMOB_STATIC_INTERSTITIAL_UNIT_ID",
            "",
        };
        // Each click must show exactly the next ad in the chain. The last entry is empty because
        // nothing is left to show.
        foreach (string shown in chain)
        {
            scene.Handle("click showInterstitialAd");
            string printed = Printed();
            Assert.Equal(shown, string.Join("", printed.Split('\n').Where(l => l.Contains(" shows "))).Trim());
            Assert.DoesNotContain(Reward, printed);
        }

        scene = Start(AllNetworks);
        // Setting the purchase flag after start-up is enough to stop any interstitial.
        PlayerPrefs.SetInt("inAppPurchased", 1);
        scene.Handle("click showInterstitialAd");
        Assert.DoesNotContain(" shows ", Printed());
    }

    [Fact]
    public void RewardedVideoFallsThroughTheChainAndRewards()
    {
        Scene scene = Start(AllNetworks);
        AllFillOff();
        string[] chain =
        {
            "Chartboost: shows rewarded video at Default",
            "Unity Ads: shows rewardedVideo",
            "Leadbolt: shows video",
            "AdMob: shows rewarded video YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID",
            "AdColony: shows ad of zone YOUR_ADCOLONY_REWARDED_ZONE_ID",
        };
        foreach (string shown in chain)
        {
            // Each network in the chain must still report a video before its click, and each click
            // must grant exactly one reward.
            Assert.True(scene.ads.isRewardedVideoAvailable());
            scene.Handle("click showRewardedVideo");
            string printed = Printed();
            Assert.Contains(shown, printed);
            Assert.Equal(1, Count(printed, Reward));
        }
        Assert.False(scene.ads.isRewardedVideoAvailable());

        // With AdMob alone, two shows in a row both reward.
        scene = Start("admob");
        scene.ads.showRewardedVideo();
        scene.ads.showRewardedVideo();
        Assert.Equal(2, Count(Printed(), Reward));

        // AdColony answers the configuration with no zones: neither zone is requested.
        scene = Scene.Build();
        scene.Frame();
        // Turning fill on now comes too late, because Configure already built its empty zone list
        // on the first frame.
        AdColony.Ads.fill = true;
        scene.Frame();
        Assert.False(scene.ads.isRewardedVideoAvailable() || scene.ads.isAdColonyVideoAvailable());
    }

    [Fact]
    public void BannerHidesAndShowsUnlessPurchased()
    {
        Scene scene = Start("admob");
        scene.Handle("click hideBannerAd");
        Assert.Contains("banner YOUR_ADMOB_BANNER_UNIT_ID hidden", Printed());
        scene.Handle("click showBannerAd");
        Assert.Contains("banner YOUR_ADMOB_BANNER_UNIT_ID shown", Printed());

        scene = Scene.Build("admob");
        // The purchase flag is set before the first frame, so the manager's start-up shows no
        // banner and the later clicks print nothing about banners.
        PlayerPrefs.SetInt("inAppPurchased", 1);
        scene.Frame();
        scene.Handle("click showBannerAd");
        scene.Handle("click hideBannerAd");
        Assert.DoesNotContain("banner", Printed());
    }

    [Fact]
    public void LinksOpenThePagesOfTheFirstPublisherSet()
    {
        // With two publisher flags set, all three pages come from the first publisher, and each
        // click opens exactly one page.
        Scene scene = Start("QuaviZa=true", "NorvaVan=true");
        scene.Handle("click showMoreApps");
        scene.Handle("click ShowPrivacyPolicy");
        scene.Handle("click showRateUs");
        string printed = Printed();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/dev?id=0000000000000000002", printed);
        Assert.Contains("OpenURL: http://www.studio-two.example/privacy/", printed);
        Assert.Contains("OpenURL: market://details?id=" + Application.bundleIdentifier, printed);
        Assert.Equal(3, Count(printed, "OpenURL"));

        // With no publisher set, the more-apps and privacy clicks open nothing.
        scene = Start();
        scene.Handle("click showMoreApps");
        scene.Handle("click ShowPrivacyPolicy");
        Assert.DoesNotContain("OpenURL", Printed());
    }

    [Fact]
    public void EventsReachFlurryOnlyWithAnId()
    {
        Scene scene = Start("flurryID=key");
        scene.Handle("click logEvent level_end");
        Assert.Contains("Flurry: event level_end in session key", Printed());

        // Without a Flurry id no session starts, and a logged event prints nothing from Flurry.
        scene = Start();
        scene.Handle("click logEvent level_end");
        Assert.DoesNotContain("Flurry", Printed());
    }
}
