/*
 * Checks startup: a first launch resets the data and a later run of the same Game continues from
 * what was saved, the table download, the review dialog on a listed launch, the error popup with
 * retry, and what pausing does before and after startup. Game.Screens gives the dumps made by each
 * "screen" command in order.
 */
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchResetsALaterOneContinuesWithTheSavedValues()
    {
        // Both runs use one Game, so the second run sees the data the first one saved.
        Game game = new Game();
        // At 0.02 s the screen still reads main_state 1000; tapping SOUND_ON here is what leaves
        // the BGM at volume 0 in the second run.
        string first = game.Run("wait 0.02", "screen", "wait 1", "tap INPUT_BUTTON_SOUND_ON");
        string second = game.Run("wait 1");

        Assert.Contains("=== RESET DATA ===", first);
        Assert.Contains("FirebaseAnalyticsCode.AnalyticsSend(起動,起動,1)", first);
        Assert.Contains("main_state 1000", Game.Screens(first)[0]);
        Assert.Contains("=== CONTINUE DATA ===", second);
        Assert.Contains("FirebaseAnalyticsCode.AnalyticsSend(起動,起動,2)", second);
        Assert.Contains("AudioBGM plays bgm0(Clone) at volume 0", second);
    }

    [Fact]
    public void TheTableIsDownloadedWithATimeStampAndTheTitleFadesIn()
    {
        string output = new Game().Run("wait 1", "screen");

        // The query carries a time value of exactly 17 digits.
        Assert.Matches(@"config server: GET /table\.json\?time=\d{17}\n", output);
        Assert.Contains("TTADCode.LoadTTAD()", output);
        Assert.Contains("AdMobBannerCode.SetBanner()", output);
        Assert.Contains("AdMobInterstitialCode.LoadInterstitial()", output);
        Assert.Contains("Animation fade_in on FadeBase(Clone)/anim", output);
        Assert.Contains("main_state 2000", Game.After(output, "screen"));
    }

    [Fact]
    public void TheReviewDialogComesOnTheListedLaunchCountOnly()
    {
        Game game = new Game();
        // Every entry lists launch 2, so the dialog is expected only on the second launch.
        string first = game.Run("config dialog_review_shows 2,2,2,2,2,2,2,2,2,2", "wait 1", "screen");
        string second = game.Run("config dialog_review_shows 2,2,2,2,2,2,2,2,2,2", "wait 1", "screen");

        Assert.Contains("TTADCode.LoadTTAD()", first);
        Assert.DoesNotContain("ReviewBase", Game.After(first, "screen"));
        Assert.Contains("FirebaseAnalyticsCode.AnalyticsSend(起動,起動,2)", second);
        // On the launch that shows the review dialog, TTAD is not loaded.
        Assert.DoesNotContain("TTADCode.LoadTTAD()", second);
        Assert.Contains("ReviewBase(Clone)/base/Canvas/Text \"Enjoying the puzzles? Please review the game.\"", Game.After(second, "screen"));
    }

    [Fact]
    public void WithTheServerDownTheErrorPopupOpensAndRetryDownloadsAgain()
    {
        // With the server off, startup stays at 1000 behind the error popup; after the server is
        // back, RETRY closes the popup, sends a new GET and reaches 2000.
        string output = new Game().Run("server off", "wait 1", "screen", "server on", "tap INPUT_BUTTON_RETRY", "wait 1", "screen");

        Assert.Contains("Animation popup_in on ResourceBase(Clone)/popupError/anim", output);
        Assert.Contains("main_state 1000", Game.Screens(output)[0]);
        Assert.Contains("Animation popup_out on ResourceBase(Clone)/popupError/anim", output);
        Assert.Contains("config server: GET", Game.After(output, "tap INPUT_BUTTON_RETRY"));
        Assert.Contains("main_state 2000", Game.Screens(output)[1]);
    }

    [Fact]
    public void AReplyMissingAKeyGivesTheErrorPopup()
    {
        // The setting is given without a value, and the test expects a reply without that key to
        // fail like a download, leaving the state at 1000.
        string output = new Game().Run("config Android_use_line", "wait 1", "screen");

        Assert.Contains("config server: GET", output);
        Assert.Contains("Animation popup_in on ResourceBase(Clone)/popupError/anim", output);
        Assert.Contains("main_state 1000", Game.After(output, "screen"));
    }

    [Fact]
    public void SuspendAfterStartupReschedulesTheNotificationsAndSaves()
    {
        string output = new Game().Run("wait 1", "pause", "resume");
        string paused = Game.After(output, "pause");

        Assert.Contains("SimpleAndroidNotificationsCode.CancelAll()", paused);
        Assert.Contains("SimpleAndroidNotificationsCode.ScheduleNormal_short(Today's puzzle is waiting)", paused);
        Assert.Contains("SimpleAndroidNotificationsCode.ScheduleNormal_long(Come back and solve the rest)", paused);
        Assert.Contains("IgaworksAndroidInit.suspend()", paused);
        Assert.Contains("=== SAVE DATA ===", paused);
        // Resume must print exactly this one line and nothing more.
        Assert.Equal("> resume\n=== OnApplicationPause is Resume!\n", Game.After(output, "resume"));
    }

    [Fact]
    public void APauseBeforeStartupDoesNothing()
    {
        string output = new Game().Run("pause", "wait 0.02");

        // A pause during loading must print nothing at all, not even a save.
        Assert.Equal("> pause\n> wait 0.02\n", Game.After(output, "pause"));
    }
}
