/*
 * Drives the game with command lines and checks the printed log for the ads shown after stage 1001
 * is cleared: when the normal rectangle appears, when the trap counter brings one, what off-trap
 * and an iPad change, and how the percent string picks a network. Each command is echoed as ">
 * command", so the tests split or cut the output at those echoes to see what one step printed.
 */
using Xunit;

public class AdTests
{
    /// <summary>
    /// In these tests, tapping input words 0 then 1 and confirming with YES and YES1 clears stage
    /// 1001; PlayTests shows that the order 1 then 0 is a miss.
    /// </summary>
    const string Verdict = "tap INPUT_BUTTON_INPUT_WORD0\ntap INPUT_BUTTON_INPUT_WORD1\ntap INPUT_BUTTON_YES\ntap INPUT_BUTTON_YES1";

    [Fact]
    public void TheNormalRectangleShowsAfterATenthOfASecond()
    {
        // The popup is expected during the first 0.05 s wait and the rectangle only during the
        // following 0.1 s wait, so the rectangle comes between 0.05 and 0.15 s after the verdict.
        string output = new Game().Run(Game.Stage(1001), Verdict, "wait 0.05", "wait 0.1");

        Assert.Contains("Animation popup_moment_in on SuccessBase(Clone)/popupShow/anim", Game.After(output, "wait 0.05"));
        // The slice from "wait 0.05" up to the echo of "wait 0.1" is the first wait alone.
        Assert.DoesNotContain("ShowMediumRectangle", Game.After(output, "wait 0.05").Split("> wait 0.1")[0]);
        // The banner hide, the log line and the rectangle call must appear in exactly this order,
        // one line after the other.
        Assert.Contains("AdMobBannerCode.HideBanner()\n### ### ### ### ### show ad num:0\nAdMobMediumRectangleCode.ShowMediumRectangle(0)", Game.After(output, "wait 0.1"));
    }

    [Fact]
    public void ACountTrapComesOnItsCountTakesOnlyAdCloseAndStartsAgain()
    {
        // Closes the success popup and moves on to the next stage, so each clear below starts from
        // a fresh stage.
        string next = "tap INPUT_BUTTON_CLOSE\nwait 0.2\ntap INPUT_BUTTON_NEXT\nwait 1";
        // With trap_count0 2, the first clear shows no trap, the second shows rectangle 1, and the
        // third shows the normal rectangle 0 again, because the count restarts after the trap.
        string output = new Game().Run("config trap_count0 2", Game.Stage(1001), Game.Answer(2, true), next, Game.Answer(3, true), "wait 0.2",
            "tap INPUT_BUTTON_CLOSE", "tap INPUT_BUTTON_AD_CLOSE", next, Game.Answer(4, true), "wait 0.2");
        // Splitting on the YES1 echo gives the output after each of the three clears in stages[1]
        // to stages[3].
        string[] stages = output.Split("> tap INPUT_BUTTON_YES1\n");

        Assert.DoesNotContain("ShowMediumRectangle(1)", stages[1]);
        Assert.Contains("AdMobMediumRectangleCode.ShowMediumRectangle(1)", stages[2].Split("> tap INPUT_BUTTON_CLOSE")[0]);
        // The echo of CLOSE is followed at once by the echo of AD_CLOSE, so CLOSE printed nothing
        // while the trap was up.
        Assert.StartsWith("> tap INPUT_BUTTON_CLOSE\n> tap INPUT_BUTTON_AD_CLOSE\n", stages[2].Substring(stages[2].IndexOf("> tap INPUT_BUTTON_CLOSE")));
        Assert.Contains("AdMobMediumRectangleCode.DestroyMediumRectangle(1)", Game.After(output, "tap INPUT_BUTTON_AD_CLOSE"));
        Assert.Contains("AdMobMediumRectangleCode.SetMediumRectangle(1)", Game.After(output, "tap INPUT_BUTTON_AD_CLOSE"));
        Assert.Contains("FirebaseAnalyticsCode.AnalyticsSend(達成ステージ,達成ステージ,2)", Game.After(output, "tap INPUT_BUTTON_AD_CLOSE"));
        Assert.DoesNotContain("ShowMediumRectangle(1)", stages[3]);
        Assert.Contains("AdMobMediumRectangleCode.ShowMediumRectangle(0)", stages[3]);
    }

    [Fact]
    public void WithOffTrapATrapGivesAnInterstitialInstead()
    {
        // With trap_count0 1, the first clear would bring the trap; off-trap turns it into an
        // interstitial, and rectangle 1 never appears.
        string output = new Game().Run("config Android_off_trap 1", "config trap_count0 1", Game.Stage(1001), Game.Answer(2, true));

        Assert.Contains("AdMobInterstitialCode.ShowInterstitial()", Game.After(output, "tap INPUT_BUTTON_YES1"));
        Assert.DoesNotContain("ShowMediumRectangle(1)", output);
    }

    [Fact]
    public void AnIPadKeepsANormalSlotAndShowsNothing()
    {
        // Even with a trap due on the first clear, this device shows no rectangle of any kind, and
        // CLOSE still takes the popup out.
        string output = new Game().RunOn("iPad", "config trap_count0 1", Game.Stage(1001), Verdict, "wait 0.3", "tap INPUT_BUTTON_CLOSE");

        Assert.Contains("#########:yes iPad", Game.After(output, "tap INPUT_BUTTON_YES1"));
        Assert.DoesNotContain("ShowMediumRectangle", output);
        Assert.Contains("Animation popup_moment_out on SuccessBase(Clone)/popupShow/anim", Game.After(output, "tap INPUT_BUTTON_CLOSE"));
    }

    /// <summary>
    /// The three numbers go to networks 0, 1 and 2; the one at 100 is picked. In the last row, the
    /// newline starts a second command, and the trap places the network-1 ad at 797 rather than
    /// 1632.
    /// </summary>
    [Theory]
    [InlineData("normal_rectangle_percent 100,0,0", "show ad num:0\nAdMobMediumRectangleCode.ShowMediumRectangle(0)")]
    [InlineData("normal_rectangle_percent 0,100,0", "show ad num:1\nFiveAdCustomLayout.Add(390, 1632)")]
    [InlineData("normal_rectangle_percent 0,0,100", "show ad num:2\nADGenerationRectangleCode.callShow(0)")]
    [InlineData("trap_rectangle_percent 0,100,0\nconfig trap_count0 1", "show ad num:1\nFiveAdCustomLayout.Add(390, 797)")]
    public void ThePercentStringPicksTheNetwork(string setting, string shown)
    {
        string output = new Game().Run("config Android_" + setting, Game.Stage(1001), Verdict, "wait 2", "screen");

        Assert.Contains(shown, output);
    }
}
