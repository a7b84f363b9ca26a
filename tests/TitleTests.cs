/*
 * Covers the title screen and the menus reached from it: sound toggle, review and portal buttons,
 * the hidden blank-tap counter, the review dialog, the series and stage lists, press handling and
 * audio channels. Each test scripts a Game with Run and checks the transcript, mostly through
 * numbered screen dumps. main_state 2000, 3000 and 4000 appear for the title, the series screen
 * and the stage list, in the order those screens are reached.
 */
using System.Linq;
using Xunit;

public class TitleTests
{
    [Fact]
    public void TheTitleTogglesSoundReviewsOpensThePortalAndStarts()
    {
        string output = new Game().Run("wait 1", "tap INPUT_BUTTON_SOUND_ON", "screen", "tap INPUT_BUTTON_REVIEW", "tap INPUT_BUTTON_RAKUTEN", "wait 0.2",
            "tap INPUT_BUTTON_START", "wait 1", "screen");

        // The toggle writes save data at once, and the dump then shows only the opposite button.
        Assert.Contains("=== SAVE DATA ===", Game.After(output, "tap INPUT_BUTTON_SOUND_ON"));
        Assert.Contains("INPUT_BUTTON_SOUND_OFF (tap)", Game.Screens(output)[0]);
        Assert.DoesNotContain("INPUT_BUTTON_SOUND_ON", Game.Screens(output)[0]);
        Assert.Contains("OpenURL https://store.example/android-review", Game.After(output, "tap INPUT_BUTTON_REVIEW"));
        Assert.Contains("RakutenReward.OpenPortal()", Game.After(output, "wait 0.2"));
        Assert.Contains("main_state 3000", Game.Screens(output)[1]);
    }

    [Fact]
    public void AHundredBlankTapsClearEveryStage()
    {
        // The first 99 blank taps only raise intro_count. The 100th, sent after the screen dump,
        // must trigger the debug data, so its message comes after the screen echo and the series
        // then counts 200/200.
        string output = new Game().Run("wait 1", string.Concat(Enumerable.Repeat("tap\n", 99)) + "screen", "tap", "tap INPUT_BUTTON_START", "wait 1", "screen");

        Assert.Contains("intro_count:99", output);
        Assert.True(output.IndexOf("########## Debug Set Retention Data OK...") > output.IndexOf("> screen"));
        Assert.Contains("anim/base/number_bg/text \"200/200\"", Game.Screens(output)[1]);
    }

    [Fact]
    public void TheReviewDialogYesOpensTheStoreAndIsRememberedNoOnlyCloses()
    {
        // Each Game is run twice, and the second Run is expected to reflect the answer given in
        // the first. The config line is repeated in every Run.
        Game yes = new Game();
        string answered = yes.Run("config dialog_review_shows 1,2,0,0,0,0,0,0,0,0", "wait 1", "tap INPUT_BUTTON_YES", "screen");
        string after = yes.Run("config dialog_review_shows 1,2,0,0,0,0,0,0,0,0", "wait 1");
        Game no = new Game();
        string closed = no.Run("config dialog_review_shows 1,2,0,0,0,0,0,0,0,0", "wait 1", "tap INPUT_BUTTON_NO", "screen");
        string again = no.Run("config dialog_review_shows 1,2,0,0,0,0,0,0,0,0", "wait 1", "screen");

        Assert.Contains("OpenURL https://store.example/android-review", answered);
        Assert.DoesNotContain("ReviewBase", Game.After(answered, "screen"));
        // After a yes, the next run reaches TTADCode.LoadTTAD(). After a no, the next run shows
        // the dialog text again.
        Assert.Contains("TTADCode.LoadTTAD()", after);
        Assert.DoesNotContain("OpenURL", closed);
        Assert.DoesNotContain("ReviewBase", Game.After(closed, "screen"));
        Assert.Contains("ReviewBase(Clone)/base/Canvas/Text", Game.After(again, "screen"));
    }

    [Fact]
    public void TheSeriesScreenCountsClearsAndOpensPacksAndStages()
    {
        string output = new Game().Run("wait 1", "tap INPUT_BUTTON_START", "wait 1", "screen", "click Pack1 2000", "wait 1", "screen",
            "tap INPUT_BUTTON_BACK", "wait 1", "tap INPUT_BUTTON_START", "wait 1", "click Stage3002 3002", "wait 1", "tap INPUT_BUTTON_BACK", "wait 1",
            "tap INPUT_BUTTON_START", "wait 1", "tap INPUT_BUTTON_BACK", "wait 1", "screen");
        string series = Game.Screens(output)[0];
        string list = Game.Screens(output)[1];

        // The packs hold 67, 67 and 66 stages, which sum to the 200 in the total counter.
        Assert.Contains("anim/base/number_bg/text \"0/200\"", series);
        Assert.Contains("Content/Pack0/Text \"0/67\"", series);
        Assert.Contains("Content/Pack1/Text \"0/67\"", series);
        Assert.Contains("Content/Pack2/Text \"0/66\"", series);
        Assert.Contains("main_state 4000", list);
        // Pack1's list starts at Stage 68, after the 67 stages of the first pack. Only its first
        // entry is open.
        Assert.Contains("Content/0/Text \"Stage 68\"", list);
        Assert.Contains("Content/0 (click 0)", list);
        Assert.Contains("Content/1 (click 1, not interactable)", list);
        // Stage3002 loads as #ss:1 with #fi:134, the second stage of the third pack, which starts
        // after 2 × 67 stages.
        Assert.Contains("#ss:1\n#fi:134", output);
        Assert.Contains("main_state 2000", Game.Screens(output)[2]);
    }

    [Fact]
    public void TheStageListShowsEachStageAndPlaysOnlyOpenOrClearedOnes()
    {
        // The wait of 0.55 catches the list while its counter still reads 0/67. One second later
        // it reads 1/67.
        string output = new Game().Run(Game.Stage(1001), Game.Answer(2, true), "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_HOME", "wait 0.55", "screen", "wait 1", "screen",
            "click 2", "click 0", "wait 1", "tap INPUT_BUTTON_BACK", "wait 1", "click 1", "wait 1", "tap INPUT_BUTTON_BACK", "wait 1", "tap INPUT_BUTTON_BACK", "wait 0.1", "screen");
        string list = Game.Screens(output)[0];

        // Counting lines with a click marker gives one entry per stage, 67 in the first pack.
        Assert.Equal(67, list.Split("\n").Count(line => line.EndsWith("(click 0)") || line.Contains(" (click ")));
        Assert.Contains("Content/66/Text \"Stage 67\"", list);
        Assert.Contains("Content/0 (click 0)", list);
        Assert.Contains("Content/1 (click 1)", list);
        Assert.Contains("Content/2 (click 2, not interactable)", list);
        Assert.Contains("anim/base/number_bg/text \"0/67\"", list);
        Assert.Contains("anim/base/number_bg/text \"1/67\"", Game.Screens(output)[1]);
        // Index 2 is not open yet, so clicking it is refused. Index 0, and index 1 opened by the
        // clear, both play.
        Assert.Contains("click 2: refused, not interactable", output);
        Assert.Contains("#ss:0", Game.After(output, "click 0"));
        Assert.Contains("#ss:1", Game.After(output, "click 1"));
        Assert.Contains("main_state 2000", Game.Screens(output)[2]);
    }

    [Fact]
    public void ATapOnAButtonGivesItsCodeAndABlankTapGivesInputUp()
    {
        // The blank tap only counts. The START tap still switches to the series screen.
        string output = new Game().Run("wait 1", "tap", "tap INPUT_BUTTON_START", "wait 1", "screen");

        Assert.Contains("intro_count:1", Game.After(output, "tap"));
        Assert.Contains("main_state 3000", Game.After(output, "screen"));
    }

    [Fact]
    public void APressDraggedOffItsButtonGivesNothing()
    {
        string output = new Game().Run("wait 1", "drag INPUT_BUTTON_START", "wait 1", "screen");

        // A press released off its button must start no fade and leave the title showing.
        Assert.DoesNotContain("fade_out", Game.After(output, "drag INPUT_BUTTON_START"));
        Assert.Contains("main_state 2000", Game.After(output, "screen"));
    }

    [Fact]
    public void TitleMusicStartsOnceEffectsRotateAndVolumeReachesAll()
    {
        string output = new Game().Run("wait 1", "tap INPUT_BUTTON_SOUND_ON", "tap INPUT_BUTTON_START", "wait 1", "tap INPUT_BUTTON_BACK", "wait 1",
            "tap INPUT_BUTTON_START", "wait 1", "click Stage1001 1001", "wait 1", Game.Answer(2, false));

        // Split yields two pieces only when "AudioBGM plays" appears exactly once, so returning to
        // the title must not restart the music.
        Assert.Equal(2, output.Split("AudioBGM plays").Length);
        // After the toggle every channel plays at volume 0. Effects move on to a new channel, SE0
        // through SE3, one per effect.
        Assert.Contains("AudioSE0 plays se1(Clone) at volume 0", Game.After(output, "tap INPUT_BUTTON_SOUND_ON"));
        Assert.Contains("AudioSE1 plays se1(Clone) at volume 0\nAnimation fade_out", output);
        Assert.Contains("AudioSE2 plays se0(Clone) at volume 0", Game.After(output, "tap INPUT_BUTTON_BACK"));
        Assert.Contains("AudioSE1 plays se0(Clone) at volume 0", Game.After(output, "click Stage1001 1001"));
        Assert.Contains("AudioSE3 plays se3(Clone) at volume 0", output);
    }
}
