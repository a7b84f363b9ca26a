/*
 * Checks what follows a stage clear: what is sent and saved when the result popup closes, where
 * Next leads across group boundaries, and how the stage list counts clears. Each test runs one
 * Game through a command script and reads the transcript, using the #ss and #fi lines to tell
 * which stage was loaded.
 */
using System.Linq;
using Xunit;

public class SuccessTests
{
    /// <summary>
    /// Backs out twice, waiting after each tap for the screen change to finish.
    /// </summary>
    const string ToTitle = "tap INPUT_BUTTON_BACK\nwait 1\ntap INPUT_BUTTON_BACK\nwait 1";

    [Fact]
    public void ClosingRecordsTheClearThenNextPlaysOnAndHomeShowsTheList()
    {
        string output = new Game().Run("config interstitial_count0 1", Game.Stage(1001), Game.Answer(2, true), "tap INPUT_BUTTON_CLOSE", "wait 0.2",
            "tap INPUT_BUTTON_NEXT", "wait 1", Game.Answer(3, true), "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_HOME", "wait 2", "screen");
        // Index 1 is the text between the first and second close taps, so it covers only the first
        // clear.
        string closed = output.Split("> tap INPUT_BUTTON_CLOSE\n")[1];

        Assert.Contains("FirebaseAnalyticsCode.AnalyticsSend(達成ステージ,達成ステージ,1)", closed);
        Assert.Contains("AdMobInterstitialCode.ShowInterstitial()", closed);
        Assert.Contains("RakutenReward.LogAction(YOUR_RAKUTEN_ACTION_CODE)", closed);
        // The save dump must be the last output before the first wait, so the clear is saved after
        // the analytics, ad and reward calls.
        Assert.EndsWith("=== SAVE DATA ===\n", closed.Substring(0, closed.IndexOf("> wait")));
        // Next from stage 1001 loads #ss:1 with #fi:0, the second stage of the first group.
        Assert.Contains("#ss:1\n#fi:0", Game.After(output, "tap INPUT_BUTTON_NEXT"));
        Assert.Contains("main_state 4000", Game.After(output, "screen"));
        Assert.Contains("Content/2 (click 2)", Game.After(output, "screen"));
        Assert.Contains("Content/3 (click 3, not interactable)", Game.After(output, "screen"));
        // Two stages are cleared, so the counter reads 2/67 and the third entry, stage 4, stays
        // closed.
        Assert.Contains("anim/base/number_bg/text \"2/67\"", Game.After(output, "screen"));
    }

    [Fact]
    public void RetentionIsSentOnceTheFirstFortyStagesAreCleared()
    {
        // The hundred blank taps on the title come before the first clear. Retention must still
        // appear only after the close tap, not during the taps.
        string output = new Game().Run("wait 1", string.Concat(Enumerable.Repeat("tap\n", 100)) + "tap INPUT_BUTTON_START", "wait 1", "click Stage1001 1001", "wait 1", Game.Answer(2, true), "tap INPUT_BUTTON_CLOSE");

        Assert.Contains("IgaworksAndroidInit.retention()", Game.After(output, "tap INPUT_BUTTON_CLOSE"));
        Assert.DoesNotContain("IgaworksAndroidInit.retention()", output.Substring(0, output.IndexOf("> tap INPUT_BUTTON_CLOSE")));
    }

    [Fact]
    public void ACurrentlyClearedNextStageStaysCleared()
    {
        string output = new Game().Run(Game.Stage(1002), Game.Answer(3, true), "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_HOME", "wait 1", "tap INPUT_BUTTON_BACK",
            "wait 1", "tap INPUT_BUTTON_START", "wait 1", "click Stage1001 1001", "wait 1", Game.Answer(2, true), "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_HOME", "wait 2", "screen");

        // Stage 1002 is cleared before 1001, and the count is still 2/67, so clearing 1001 keeps
        // the earlier clear of 1002.
        Assert.Contains("anim/base/number_bg/text \"2/67\"", Game.After(output, "screen"));
    }

    [Fact]
    public void NextPastAGroupsEndGoesToTheNextGroupAndPastGroupTwoToGroupZero()
    {
        string output = new Game().Run(Game.Stage(1067), Game.Answer(2, true), "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_NEXT", "wait 1", ToTitle,
            "tap INPUT_BUTTON_START", "wait 1", "click Stage3066 3066", "wait 1", Game.Answer(3, true), "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_NEXT", "wait 1");
        string[] nexts = output.Split("> tap INPUT_BUTTON_NEXT\n");

        // #fi steps by 67 per group. Stage 1067 is #ss:66 #fi:0, and Next gives #ss:0 #fi:67.
        // Stage 3066 is #ss:65 #fi:134, and Next from it wraps to #ss:0 #fi:0.
        Assert.Contains("#ss:66\n#fi:0", nexts[0]);
        // The first stage of the second group is reported as 68, that is 67 + 0 + 1.
        Assert.Contains("FirebaseAnalyticsCode.AnalyticsSend(プレイ問題68,プレイ問題,68)", nexts[1]);
        Assert.Contains("#ss:0\n#fi:67", nexts[1]);
        Assert.Contains("#ss:65\n#fi:134", nexts[1]);
        Assert.Contains("#ss:0\n#fi:0", nexts[2]);
    }
}
