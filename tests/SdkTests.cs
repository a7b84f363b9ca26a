/*
 * Drives Game through scripted command strings and checks its text transcript for rewarded videos,
 * error popups, debug buttons and sharing. Each test builds one Game and passes a command list to
 * Run. It then cuts the returned output at an echoed command line, or reads it through
 * Game.Screens and Game.After, to see what followed a given step.
 */
using Xunit;

public class SdkTests
{
    /// <summary>
    /// One rewarded video: the play callback, then the present callback, then a short wait so the
    /// reward's popup can appear before the next command runs.
    /// </summary>
    const string Reward = "send MainProcessCode callAdMobMoviePlay true\nsend MainProcessCode callAdMobMoviePresent true\nwait 0.2";

    [Fact]
    public void AVideoRewardOpensHintTwoTheAnswerOrThePortalTimer()
    {
        string output = new Game().Run("wait 1", Reward, "tap INPUT_BUTTON_START", "wait 1", "click Stage1001 1001", "wait 1", Reward, "tap INPUT_BUTTON_CLOSE",
            Game.Answer(2, false), "wait 0.2", Reward, "screen");
        // Splitting on the echoed present line gives one piece per reward. rewards[1] follows the
        // reward on the title, rewards[2] the one during the stage, and rewards[3] the one after
        // the wrong answer.
        string[] rewards = output.Split("> send MainProcessCode callAdMobMoviePresent true\n");

        Assert.Contains("---getPresent 0...\n---getPresent 1...", rewards[1]);
        Assert.Contains("Animation popup_in on PlayBase(Clone)/popupHint2/anim", rewards[2]);
        Assert.Contains("Animation popup_moment_in on SuccessBase(Clone)/popupShow/anim", rewards[3]);
        Assert.Contains("main_state 7000", Game.After(output, "screen"));
    }

    [Fact]
    public void TheSecondVideoCallbackIsSwallowedAndAnimationEventsReachTheScreens()
    {
        // Both errors are raised while the server is off, and the retry button is tapped only once
        // it is back on. The two setVideoStatus messages arrive on different screens.
        string output = new Game().Run("server off", "wait 1", "send ResourceCode error_RESET_BUTTONS", "send ResourceCode error_INPUT_BUTTON_RETRY", "server on",
            "tap INPUT_BUTTON_RETRY", "wait 1", "send MainProcessCode setVideoStatus 1", "tap INPUT_BUTTON_START", "wait 1", "screen",
            "send MainProcessCode setVideoStatus 2", "wait 1", "screen", "tap INPUT_BUTTON_BACK", "wait 1", "send IntroCode invoke_GOTO_MENU", "wait 1", "screen");

        // Any exception text fails the test, so the second video callback must be absorbed without
        // error.
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("Animation button_in on ResourceBase(Clone)/popupError/anim/base/INPUT_BUTTON_RETRY", output);
        Assert.Contains("main_state 2000", Game.Screens(output)[0]);
        Assert.Contains("main_state 3000", Game.Screens(output)[1]);
        Assert.Contains("main_state 4000", Game.Screens(output)[2]);
    }

    [Fact]
    public void TheDebugButtonsNudgeTheTrapAdSendNativeAdMessagesAndShowTheRatio()
    {
        string output = new Game().Run("wait 1", "tap INPUT_BUTTON_DEBUG0", "tap INPUT_BUTTON_DEBUG0", "screen", "tap INPUT_BUTTON_DEBUG1", "screen",
            "tap INPUT_BUTTON_DEBUG2", "tap INPUT_BUTTON_DEBUG3", "tap INPUT_BUTTON_DEBUG4", "screen");

        // Two DEBUG0 taps show 0.1 and one DEBUG1 tap then shows 0.05, so the two buttons move the
        // value by 0.05 in opposite directions.
        Assert.Contains("DebugText \">>>0.1\"", Game.Screens(output)[0]);
        Assert.Contains("DebugText \">>>0.05\"", Game.Screens(output)[1]);
        // DEBUG2 to DEBUG4 must print no _height line. They zoom the native ad up and down, and
        // the resize ratio then reaches the third screen's debug text.
        Assert.DoesNotContain("_height", output);
        Assert.Contains("AdMobNativeExpressAdCode._zoomUp()", output);
        Assert.Contains("AdMobNativeExpressAdCode._zoomDown()", output);
        Assert.Contains("resizeRatio:(3.4, 3.4)", output);
        Assert.Contains("DebugText \"v2:(3.4, 3.4)\"", Game.Screens(output)[2]);
    }

    [Fact]
    public void PlayMissAndSuccessShareTheirImageWithTheirMessage()
    {
        string output = new Game().Run(Game.Stage(1001), "tap INPUT_BUTTON_CONFIG", "tap INPUT_BUTTON_SHARE", "tap INPUT_BUTTON_CLOSE", Game.Answer(2, false),
            "tap INPUT_BUTTON_CLOSE", "wait 0.2", "tap INPUT_BUTTON_SHARE", "tap INPUT_BUTTON_RETRY", "wait 1", Game.Answer(2, true), "tap INPUT_BUTTON_CLOSE", "wait 0.2",
            "tap INPUT_BUTTON_SHARE");
        // shares[1] follows the share tap in the config popup during play, shares[2] the one after
        // the miss, and shares[3] the one after the success. Each expects set text, then set name,
        // then share, in that order.
        string[] shares = output.Split("> tap INPUT_BUTTON_SHARE\n");

        Assert.Contains("Sap2Tcp2Share.setText(I am solving this puzzle)\nSap2Tcp2Share.setName(quest1.png)\nSap2Tcp2Share.share()", shares[1]);
        Assert.Contains("Sap2Tcp2Share.setText(I missed Stage 1)\nSap2Tcp2Share.setName(quest1.png)\nSap2Tcp2Share.share()", shares[2]);
        Assert.Contains("Sap2Tcp2Share.setText(I solved Stage 1)\nSap2Tcp2Share.setName(quest1.png)\nSap2Tcp2Share.share()", shares[3]);
    }
}
