/*
 * Follows the ways out of the miss popup after a wrong answer on stage 1001: the survey that leads
 * to the answer screen (7000), retry to play (5000) or the list (4000), and the keyword popup that
 * guards the answer when use_line is set. Popups are traced by their popup_in and popup_out
 * animation lines.
 */
using Xunit;

public class MissTests
{
    /// <summary>
    /// Built once and shared: open stage 1001, then give a wrong answer.
    /// </summary>
    static readonly string Missed = Game.Stage(1001) + "\n" + Game.Answer(2, false);

    [Fact]
    public void ThePopupClosesAndAnswerLeadsThroughTheSurveyToTheAnswer()
    {
        // BACK takes the result popup out, ANSWER opens the answer check, and the YES taps lead
        // into the two-question survey; NEXT and NO pass through it, and END leaves it for the
        // answer screen.
        string output = new Game().Run(Missed, "tap INPUT_BUTTON_BACK", "wait 0.2", "tap INPUT_BUTTON_ANSWER", "tap INPUT_BUTTON_YES", "wait 0.2",
            "tap INPUT_BUTTON_YES", "wait 0.2", "tap INPUT_BUTTON_NEXT", "wait 0.2", "tap INPUT_BUTTON_NO", "wait 0.2", "tap INPUT_BUTTON_END", "wait 0.2", "screen");

        Assert.Contains("Animation popup_moment_out on MissBase(Clone)/popupShow/anim", Game.After(output, "tap INPUT_BUTTON_BACK"));
        Assert.Contains("Animation popup_in on MissBase(Clone)/popupAnswerCheck/anim", output);
        Assert.Contains("Animation popup_in on MissBase(Clone)/popupQA/anim", output);
        Assert.Contains("Animation popup_moment_in on MissBase(Clone)/popupQA/anim", Game.After(output, "tap INPUT_BUTTON_NEXT"));
        Assert.Contains("Animation popup_out on MissBase(Clone)/popupQANext/anim", Game.After(output, "tap INPUT_BUTTON_END"));
        Assert.Contains("main_state 7000", Game.After(output, "screen"));
        Assert.Contains("Content/Text \"Answer 1: AB\"", Game.After(output, "screen"));
    }

    [Fact]
    public void CloseThenRetryPlaysAgainAndMenuGoesToTheList()
    {
        // The first screen dump follows RETRY and the second follows LIST.
        string output = new Game().Run(Missed, "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_RETRY", "wait 1", "screen",
            Game.Answer(2, false), "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_LIST", "wait 1", "screen");

        Assert.Contains("FirebaseAnalyticsCode.AnalyticsSend(プレイ問題1,プレイ問題,1)", Game.After(output, "tap INPUT_BUTTON_RETRY"));
        Assert.Contains("main_state 5000", Game.Screens(output)[0]);
        Assert.Contains("main_state 4000", Game.Screens(output)[1]);
    }

    [Fact]
    public void TheKeywordPopupRefusesWrongAndEmptyKeywordsHelpsAndSavesTheRightOne()
    {
        Game game = new Game();
        // WRONG and an empty "type" must both give the error popup, and each CLOSE brings back
        // popupLine1. KEYGET shows the account, COPY and LINK act on it, and the right KEYWORD is
        // saved before the answer opens.
        string output = game.Run("config Android_use_line 1", Missed, "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_ANSWER",
            "type WRONG", "tap INPUT_BUTTON_LINE_COMPLETE", "tap INPUT_BUTTON_CLOSE", "type", "tap INPUT_BUTTON_LINE_COMPLETE", "tap INPUT_BUTTON_CLOSE",
            "tap INPUT_BUTTON_LINE_KEYGET", "screen", "tap INPUT_BUTTON_LINE_COPY", "tap INPUT_BUTTON_LINE_LINK", "tap INPUT_BUTTON_LINE_CLOSE",
            "type KEYWORD", "tap INPUT_BUTTON_LINE_COMPLETE", "wait 0.2", "screen");
        // A second run on the same Game must open the answer without the keyword popup, because
        // the keyword was saved.
        string again = game.Run("config Android_use_line 1", Missed, "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_ANSWER", "wait 0.2", "screen");
        // decisions[1] to [3] hold what each of the three COMPLETE taps printed, and closes[2]
        // what followed the CLOSE on the first error popup.
        string[] decisions = output.Split("> tap INPUT_BUTTON_LINE_COMPLETE\n");
        string[] closes = output.Split("> tap INPUT_BUTTON_CLOSE\n");

        Assert.Contains("Animation popup_in on MissBase(Clone)/popupLine1/anim", output);
        Assert.Contains("Animation popup_in on MissBase(Clone)/popupLineError/anim", decisions[1]);
        Assert.Contains("Animation popup_in on MissBase(Clone)/popupLine1/anim", closes[2]);
        Assert.Contains("Animation popup_in on MissBase(Clone)/popupLineError/anim", decisions[2]);
        Assert.Contains("popupLine2/anim/base/text \"@example-account\"", Game.Screens(output)[0]);
        Assert.Contains("UniClipboardCode.set(@example-account)", output);
        Assert.Contains("NativeDialogCode.showDialogLineCopy(コピーしました。,OK)", output);
        // The link must carry the account with its @ written as %40.
        Assert.Contains("OpenURL https://line.me/R/ti/p/%40example-account", output);
        Assert.Contains("Animation popup_in on MissBase(Clone)/popupLine1/anim", Game.After(output, "tap INPUT_BUTTON_LINE_CLOSE"));
        Assert.Contains("=== SAVE DATA ===", decisions[3]);
        Assert.DoesNotContain("popupLineError", decisions[3]);
        Assert.Contains("main_state 7000", Game.Screens(output)[1]);
        Assert.DoesNotContain("popupLine1", again);
        Assert.Contains("main_state 7000", Game.After(again, "screen"));
    }
}
