/*
 * Covers the play screen: pieces moving between the input row and the show row, one-step undo, the
 * check popup before a verdict, a delayed miss once misses pile up, the config and hint popups,
 * and the gates in front of hint 2, which are kept across runs of one Game. Stage{0} buttons are
 * clicked by number, and a screen dump lists texts as path and quoted value.
 */
using System.Text.RegularExpressions;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Both {0} are replaced with the stage number: BACK twice, START, then a click on that stage's
    /// button.
    /// </summary>
    const string OtherStage = "tap INPUT_BUTTON_BACK\nwait 1\ntap INPUT_BUTTON_BACK\nwait 1\ntap INPUT_BUTTON_START\nwait 1\nclick Stage{0} {0}\nwait 1";

    [Fact]
    public void PiecesFillTheRowComeBackAndTheRightAnswerSucceeds()
    {
        // For stage 1003, input 0 gives C and input 1 gives D. Tapping show slot 0 sends C back,
        // input 0 fills that slot again, E from input 2 lands in slot 2, and NO takes it back. So
        // the first dump shows C and D, with E unused.
        string output = new Game().Run(Game.Stage(1003), "tap INPUT_BUTTON_INPUT_WORD0", "tap INPUT_BUTTON_INPUT_WORD1", "tap INPUT_BUTTON_SHOW_WORD0",
            "tap INPUT_BUTTON_INPUT_WORD0", "tap INPUT_BUTTON_INPUT_WORD2", "tap INPUT_BUTTON_NO", "screen", "tap INPUT_BUTTON_INPUT_WORD2", "tap INPUT_BUTTON_INPUT_WORD3", "screen",
            "tap INPUT_BUTTON_YES", "tap INPUT_BUTTON_NO1", "tap INPUT_BUTTON_YES", "tap INPUT_BUTTON_YES1", "wait 1", "screen");
        string undone = Game.Screens(output)[0];
        string full = Game.Screens(output)[1];

        Assert.Contains("show_base/INPUT_BUTTON_SHOW_WORD0/text \"C\"", undone);
        Assert.Contains("show_base/INPUT_BUTTON_SHOW_WORD1/text \"D\"", undone);
        Assert.DoesNotContain("INPUT_BUTTON_SHOW_WORD2/text", undone);
        Assert.Contains("input_base/INPUT_BUTTON_INPUT_WORD2/text \"E\"", undone);
        Assert.DoesNotContain("INPUT_BUTTON_INPUT_WORD0", undone);
        Assert.Contains("show_base/INPUT_BUTTON_SHOW_WORD3/text \"F\"", full);
        Assert.DoesNotContain("input_base", full);
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupCheck/anim", output);
        Assert.Contains("Animation popup_out on PlayBase(Clone)/popupCheck/anim", Game.After(output, "tap INPUT_BUTTON_NO1"));
        Assert.Contains("main_state 7000", Game.Screens(output)[2]);
    }

    [Fact]
    public void EmptySlotsUsedPiecesAndASecondUndoAreIgnoredAndAWrongAnswerMisses()
    {
        // Tapping the empty show slot 0 prints nothing. C placed once cannot be tapped again, and
        // the second NO finds nothing to undo. The final order C E D F is wrong, so the play ends
        // in the miss state 6000.
        string output = new Game().Run(Game.Stage(1003), "tap INPUT_BUTTON_SHOW_WORD0", "tap INPUT_BUTTON_INPUT_WORD0", "tap INPUT_BUTTON_INPUT_WORD0",
            "tap INPUT_BUTTON_INPUT_WORD1", "tap INPUT_BUTTON_NO", "tap INPUT_BUTTON_NO", "screen",
            "tap INPUT_BUTTON_INPUT_WORD2", "tap INPUT_BUTTON_INPUT_WORD1", "tap INPUT_BUTTON_INPUT_WORD3", "tap INPUT_BUTTON_YES", "tap INPUT_BUTTON_YES1", "wait 1", "screen");

        Assert.StartsWith("> tap INPUT_BUTTON_SHOW_WORD0\n> ", Game.After(output, "tap INPUT_BUTTON_SHOW_WORD0"));
        Assert.Contains("tap INPUT_BUTTON_INPUT_WORD0: refused, it is hidden", output);
        Assert.Contains("show_base/INPUT_BUTTON_SHOW_WORD0/text \"C\"", Game.Screens(output)[0]);
        Assert.DoesNotContain("INPUT_BUTTON_SHOW_WORD1/text", Game.Screens(output)[0]);
        Assert.Contains("main_state 6000", Game.Screens(output)[1]);
    }

    [Fact]
    public void OnceIgnoreCountRunsOutTheVerdictWaitsIgnoreTimer()
    {
        string round = Game.Answer(2, false) + "\ntap INPUT_BUTTON_CLOSE\nwait 0.2\ntap INPUT_BUTTON_RETRY\nwait 1";
        // trap_count0 100 keeps traps out of the run. The fifth wrong answer (inputs 1 then 0)
        // still shows main_state 5000 after 1.5 s and 6000 by 2.1 s, so its miss popup comes
        // between those times.
        string output = new Game().Run("config trap_count0 100", Game.Stage(1001), round, round, round, round,
            "tap INPUT_BUTTON_INPUT_WORD1", "tap INPUT_BUTTON_INPUT_WORD0", "tap INPUT_BUTTON_YES", "tap INPUT_BUTTON_YES1", "wait 1.5", "screen", "wait 0.6", "screen");

        // Four wrong rounds plus the final wrong answer give five miss popups.
        Assert.Equal(5, Regex.Matches(output, "Animation popup_moment_in on MissBase").Count);
        Assert.Contains("main_state 5000", Game.Screens(output)[0]);
        Assert.Contains("main_state 6000", Game.Screens(output)[1]);
    }

    [Fact]
    public void TheConfigAndHintPopupsOpenAndCloseAndBackGoesToTheList()
    {
        // In the config popup, SOUND_ON turns into SOUND_OFF, and the click sound after it already
        // plays at volume 0.
        string output = new Game().Run(Game.Stage(1001), "tap INPUT_BUTTON_CONFIG", "tap INPUT_BUTTON_SOUND_ON", "screen", "tap INPUT_BUTTON_REVIEW",
            "tap INPUT_BUTTON_CLOSE", "tap INPUT_BUTTON_HINT1", "tap INPUT_BUTTON_CLOSE", "tap INPUT_BUTTON_BACK", "wait 1", "screen");

        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupConfig/anim", output);
        Assert.Contains("popupConfig/anim/base/INPUT_BUTTON_SOUND_OFF (tap)", Game.Screens(output)[0]);
        Assert.Contains("AudioSE2 plays se0(Clone) at volume 0", Game.After(output, "tap INPUT_BUTTON_SOUND_ON"));
        Assert.Contains("OpenURL https://store.example/android-review", output);
        Assert.Contains("Animation popup_out on PlayBase(Clone)/popupConfig/anim", output);
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupHint1/anim", output);
        Assert.Contains("Animation popup_out on PlayBase(Clone)/popupHint1/anim", output);
        Assert.Contains("main_state 4000", Game.After(output, "screen"));
    }

    [Fact]
    public void AfterAReviewTheSurveyAsksEchoesAndCountsThenOpensTheHint()
    {
        // REVIEW is tapped on the title first, so with review_hint_count 0 the hint 2 tap goes
        // straight to the survey check.
        string output = new Game().Run("config review_hint_count 0", "wait 1", "tap INPUT_BUTTON_REVIEW", "tap INPUT_BUTTON_START", "wait 1", "click Stage1001 1001", "wait 1",
            "tap INPUT_BUTTON_HINT2", "screen", "tap INPUT_BUTTON_YES", "wait 0.2", "screen", "tap INPUT_BUTTON_YES", "wait 0.2", "screen",
            "tap INPUT_BUTTON_NEXT", "wait 0.2", "screen", "tap INPUT_BUTTON_NO", "wait 0.2", "screen", "tap INPUT_BUTTON_END");
        var screens = Game.Screens(output);

        Assert.Contains("popupHintCheck/anim [popup_in]", screens[0]);
        Assert.Contains("popupHintCheck/anim/base/Canvas/Text \"アンケートに答えると\\nヒントを見ることができます！\"", screens[0]);
        Assert.Contains("popupQA/anim/base/text_count \"1/2\"", screens[1]);
        // The question number is read from the dump, so the echo must name the question that was
        // asked.
        string first = Regex.Match(screens[1], "Survey question (\\d+)").Groups[1].Value;
        Assert.Contains("popupQANext/anim/base/text \"Yes to " + first + "\"", screens[2]);
        Assert.Contains("popupQANext/anim/base/INPUT_BUTTON_NEXT (tap)", screens[2]);
        Assert.Contains("popupQA/anim/base/text_count \"2/2\"", screens[3]);
        string second = Regex.Match(screens[3], "Survey question (\\d+)").Groups[1].Value;
        Assert.Contains("popupQANext/anim/base/text \"No to " + second + "\"", screens[4]);
        Assert.Contains("popupQANext/anim/base/INPUT_BUTTON_END (tap)", screens[4]);
        // After the last question only END is offered, not NEXT.
        Assert.DoesNotContain("INPUT_BUTTON_NEXT", screens[4]);
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupHint2/anim", Game.After(output, "tap INPUT_BUTTON_END"));
    }

    [Fact]
    public void HintTwoGatesComeInOrderAndAreSaved()
    {
        Game game = new Game();
        // With review_hint_count 1, the first stage opens hint 2 after a save and again without
        // one; stage 1002 asks for a review first, and YES opens the store and the hint; stage
        // 1003 asks for the survey.
        string first = game.Run("config review_hint_count 1", Game.Stage(1001), "tap INPUT_BUTTON_HINT2", "tap INPUT_BUTTON_CLOSE", "tap INPUT_BUTTON_HINT2", "tap INPUT_BUTTON_CLOSE",
            string.Format(OtherStage, 1002), "tap INPUT_BUTTON_HINT2", "screen", "tap INPUT_BUTTON_YES", "tap INPUT_BUTTON_CLOSE",
            string.Format(OtherStage, 1003), "tap INPUT_BUTTON_HINT2");
        // The same Game run again must open hint 2 on 1001 at once and go to the survey on 1004,
        // so the opened stage and the passed review were both saved.
        string second = game.Run("config review_hint_count 1", Game.Stage(1001), "tap INPUT_BUTTON_HINT2", "tap INPUT_BUTTON_CLOSE", string.Format(OtherStage, 1004), "tap INPUT_BUTTON_HINT2");
        string[] hints = first.Split("> tap INPUT_BUTTON_HINT2\n");

        Assert.Contains("=== SAVE DATA ===\nAnimation popup_in on PlayBase(Clone)/popupHint2/anim", hints[1]);
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupHint2/anim", hints[2]);
        // The check stops at the screen echo, because the dump that follows may list the
        // popupHint2 objects.
        Assert.DoesNotContain("popupHint2", hints[3].Substring(0, hints[3].IndexOf("> screen")));
        Assert.Contains("ReviewBase(Clone)/base/Canvas/Text \"Review the game to see this hint.\"", hints[3]);
        Assert.Contains("OpenURL https://store.example/android-review", Game.After(first, "tap INPUT_BUTTON_YES"));
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupHint2/anim", Game.After(first, "tap INPUT_BUTTON_YES"));
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupHintCheck/anim", hints[4]);
        string[] again = second.Split("> tap INPUT_BUTTON_HINT2\n");
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupHint2/anim", again[1]);
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupHintCheck/anim", again[2]);
    }
}
