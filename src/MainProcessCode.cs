/*
 * Drives the whole game from one MonoBehaviour: Awake caches the per-screen controller components,
 * builds hidden ad holder objects, starts the ad networks and loads saved progress into static
 * fields, and LateUpdate then runs the screen chosen by main_state. Screen changes go through
 * setChangeState, which arms a pending target that updateChangeState initialises after an optional
 * fade, holding back all other frame work until then. Between transitions LateUpdate checks, in
 * order, a wait timer, a video status gate, the medium rectangle ad countdown, rewarded video
 * results and the review dialog before the current screen's process runs. Most state lives in
 * public static fields shared by the methods here, and progress is persisted to PlayerPrefs
 * through loadData and saveData.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MainProcessCode : MonoBehaviour
{

    /// <summary>
    /// Controller references for each screen, filled once in Awake from the objects under System;
    /// updateChangeState calls their init and LateUpdate calls their process.
    /// </summary>
    [NonSerialized]
    public static ConnectionCode connectionCode;
    [NonSerialized]
    public static ResourceCode resourceCode;
    [NonSerialized]
    public static IntroCode introCode;
    [NonSerialized]
    public static SiriesCode siriesCode;
    [NonSerialized]
    public static MenuCode menuCode;
    [NonSerialized]
    public static PlayCode playCode;
    [NonSerialized]
    public static MissCode missCode;
    [NonSerialized]
    public static SuccessCode successCode;
    /// <summary>
    /// Prefabs assigned in the Inspector; the trap, normal and review ones are instantiated once in
    /// Awake, and the fade one is instantiated lazily on the first faded transition.
    /// </summary>
    public GameObject prefabFadeBase;
    public GameObject prefabRectangleTrapBase;
    public GameObject prefabRectangleNormalBase;
    public GameObject prefabReviewBase;
    /// <summary>
    /// Live instance of the fade prefab, created by setChangeState the first time type 0 is used
    /// and reused afterwards.
    /// </summary>
    [NonSerialized]
    public static GameObject objectFadeBase;
    [NonSerialized]
    public static GameObject objectRectangleTrapBase;
    [NonSerialized]
    public static GameObject objectRectangleNormalBase;
    [NonSerialized]
    public static GameObject objectReviewBase;
    /// <summary>
    /// Screen currently processed by LateUpdate, one of the STATE_ constants; while it is
    /// STATE_NULL, each LateUpdate that reaches the dispatch re-applies volume and calls
    /// resourceCode.init.
    /// </summary>
    [NonSerialized]
    public static int main_state = STATE_NULL;
    [NonSerialized]
    public static int sub_state;
    /// <summary>
    /// Pending target screen; any value other than STATE_NULL makes updateChangeState hold
    /// LateUpdate until the timer runs out and the target is initialised.
    /// </summary>
    [NonSerialized]
    public static int change_state = STATE_NULL;
    /// <summary>
    /// Seconds of pause during which LateUpdate only counts down; it is clamped to exactly 0 so the
    /// non-zero check ends the pause.
    /// </summary>
    [NonSerialized]
    public static float wait_timer = 0f;
    /// <summary>
    /// OnApplicationPause acts only once this holds 123456, which the STATE_NULL branch of
    /// LateUpdate sets, so pausing before the first dispatch saves nothing.
    /// </summary>
    [NonSerialized]
    public static int suspend_resume_key = 0;
    /// <summary>
    /// Seconds left before the pending change_state is initialised: 0.5 for a faded change, 0 for
    /// an immediate one.
    /// </summary>
    [NonSerialized]
    public static float change_state_timer = 0f;
    [NonSerialized]
    public static int change_state_type = 0;
    [NonSerialized]
    public const int STATE_NULL = 0;
    public const int STATE_RESOURCE = 1000;
    public const int STATE_INTRO = 2000;
    public const int STATE_SIRIES = 3000;
    public const int STATE_MENU = 4000;
    public const int STATE_PLAY = 5000;
    public const int STATE_MISS = 6000;
    public const int STATE_SUCCESS = 7000;
    public const int RECTANGLE_TYPE_NORMAL = 0;
    public const int RECTANGLE_TYPE_TRAP = 1;
    public const int RECTANGLE_TYPE_COUNT_TRAP = 2;
    public const int NATIVE_EXPRESS_AD_TYPE_NORMAL = 0;
    public const int NATIVE_EXPRESS_AD_TYPE_COUNT = 1;
    public const int RESULT_NULL = 0;
    public const int RESULT_MISS = 1000;
    public const int RESULT_SUCCESS = 2000;
    public const int FIREBASE_SHARE = 1;
    /// <summary>
    /// True while the review dialog is up; LateUpdate then reads only YES and NO and skips screen
    /// processing. show_review_type picks the text (0 or 1) and whether YES also opens a hint (1).
    /// </summary>
    [NonSerialized]
    public static bool show_review = false;
    [NonSerialized]
    public static int show_review_type = 0;
    public const float CHANGE_STATE_TIMER_SPEED = 0.5f;
    /// <summary>
    /// Countdown per count-trap index 0 to 4 used by showRectangle; entries start at 0, so the
    /// first count-trap call for an index arms a trap at once and then reloads from
    /// DataCode.TRAP_COUNT0 to TRAP_COUNT4.
    /// </summary>
    [NonSerialized]
    public static int[] trap_counts = new int[5];
    /// <summary>
    /// Kind of rectangle ad armed or shown, and the seconds left before runRectangle shows it; a
    /// non-zero timer makes LateUpdate stop after runRectangle.
    /// </summary>
    [NonSerialized]
    public static int rectangle_type = RECTANGLE_TYPE_NORMAL;
    [NonSerialized]
    public static float rectangle_timer = 0;
    /// <summary>
    /// Index into rectangle_v_array for the trap ad's vertical offset; hideRectangle re-rolls it in
    /// 0 to 5 and showFive forces 3.
    /// </summary>
    [NonSerialized]
    public static int rectangle_v_type = 0;
    [NonSerialized]
    public static float[] rectangle_v_array = new float[6];
    [NonSerialized]
    public static bool interstitial_load = false;
    [NonSerialized]
    public static int[] interstitial_counts = new int[5];
    /// <summary>
    /// Rewarded video flags set through the callAdMobMovie methods; while admob_movie_play is true,
    /// LateUpdate waits for admob_movie_present before granting the reward.
    /// </summary>
    [NonSerialized]
    public static bool admob_movie_load = false;
    [NonSerialized]
    public static bool admob_movie_play = false;
    [NonSerialized]
    public static bool admob_movie_present = false;
    /// <summary>
    /// While true, LateUpdate polls the MaioInitializer component each frame until CheckPresent
    /// returns 1, then clears it.
    /// </summary>
    [NonSerialized]
    public static bool maio_movie_play = false;
    [NonSerialized]
    public static bool use_open_rakuten_timer = false;
    [NonSerialized]
    public static int ignore_count = 0;
    /// <summary>
    /// Last UI button code, or -1 for none; checkUIButtonInput reads and resets it.
    /// </summary>
    [NonSerialized]
    public static int ui_button_input_status = -1;
    [NonSerialized]
    public static bool adg_init_flag = false;
    /// <summary>
    /// True after showFive and false after hideFive; the trap path in runRectangle uses it to
    /// decide whether the Five layout is torn down.
    /// </summary>
    [NonSerialized]
    public static bool five_show_flag = false;
    /// <summary>
    /// Bounds of the selected group computed by setGroupData: first_index is the first matching
    /// stage, max the count and end_index first_index plus max; they are -1, 0 and -1 when no stage
    /// matches.
    /// </summary>
    [NonSerialized]
    public static int first_index = -1;
    [NonSerialized]
    public static int end_index = -1;

    [NonSerialized]
    public static int group_selected = 0;
    [NonSerialized]
    public static int stage_selected = 0;
    [NonSerialized]
    public static int max = 0;

    [NonSerialized]
    public static bool iron_source_video_check = false;
    /// <summary>
    /// Written by setVideoStatus; any non-zero value halts LateUpdate after the wait timer, and the
    /// value 2 is reset to 0 to release it.
    /// </summary>
    [NonSerialized]
    public static int iron_source_video_status = 0;
    [NonSerialized]
    public static int iron_source_interstitial_close = 0;

    /// <summary>
    /// Saved progress mirrored in PlayerPrefs by loadData and saveData; data_clear and data_hint
    /// hold one entry per stage up to DataCode.STAGE_MAX.
    /// </summary>
    [NonSerialized]
    public static float data_volume = 0;
    [NonSerialized]
    public static int data_is_review = 0;
    [NonSerialized]
    public static int[] data_clear = new int[DataCode.STAGE_MAX];
    [NonSerialized]
    public static int[] data_hint = new int[DataCode.STAGE_MAX];
    [NonSerialized]
    public static int data_hint_count = 0;
    [NonSerialized]
    public static int data_retention = 0;
    [NonSerialized]
    public static int data_line_keyward = 0;

    /// <summary>
    /// Launch counter kept under its own PlayerPrefs keys and incremented once per Awake by
    /// firebaseLaunch.
    /// </summary>
    [NonSerialized]
    public static int firebase_launch_count = 0;

    /// <summary>
    /// Five ad layout built by setupFive; hideFive replaces it with a freshly loading one.
    /// </summary>
    [NonSerialized]
    public static FiveAdCustomLayout custom;

    public virtual void Awake()
    {
        // vSyncCount is set to 0 because Unity ignores targetFrameRate while vsync is on, and
        // timeScale 1 makes the Time.deltaTime countdowns in this class run at real speed.
        int fps = 60;

        Time.timeScale = 1;
        Application.targetFrameRate = fps;
        QualitySettings.vSyncCount = 0;

        // Each controller is found by its path under the System object; a missing object makes
        // GameObject.Find return null and the GetComponent call throw, stopping Awake.
        connectionCode = (ConnectionCode)GameObject.Find("System/ConnectionCode").GetComponent(typeof(ConnectionCode));
        resourceCode = (ResourceCode)GameObject.Find("System/ResourceCode").GetComponent(typeof(ResourceCode));
        introCode = (IntroCode)GameObject.Find("System/IntroCode").GetComponent(typeof(IntroCode));
        siriesCode = (SiriesCode)GameObject.Find("System/SiriesCode").GetComponent(typeof(SiriesCode));
        menuCode = (MenuCode)GameObject.Find("System/MenuCode").GetComponent(typeof(MenuCode));
        playCode = (PlayCode)GameObject.Find("System/PlayCode").GetComponent(typeof(PlayCode));
        missCode = (MissCode)GameObject.Find("System/MissCode").GetComponent(typeof(MissCode));
        successCode = (SuccessCode)GameObject.Find("System/SuccessCode").GetComponent(typeof(SuccessCode));

        // The ad holder objects start hidden; runRectangle activates them when an ad is due and
        // hideRectangle deactivates them.
        objectRectangleTrapBase = (GameObject)Instantiate(prefabRectangleTrapBase);
        objectRectangleTrapBase.SetActive(false);

        objectRectangleNormalBase = (GameObject)Instantiate(prefabRectangleNormalBase);
        objectRectangleNormalBase.SetActive(false);

        // Both rectangle networks start their first load here; showFive later places an ad only
        // once its layout reports Loaded.
        setupADGRectangle();
        setupFive();

        objectReviewBase = (GameObject)Instantiate(prefabReviewBase);
        objectReviewBase.SetActive(false);

        // On first run loadData fills defaults and saveData writes them straight back, so every
        // key exists after the first launch.
        loadData();
        saveData();

        // The launch counter is loaded and saved the same way, then firebaseLaunch adds one and
        // sends it, so the count includes this launch.
        loadFirebaseData();
        saveFirebaseData();
        firebaseLaunch();
    }

    /// <summary>
    /// Returns the per-axis scale from a reference resolution to the current screen; for example
    /// AutoResize(320, 568) on a 640 by 1136 screen gives (2, 2). A zero argument divides by zero
    /// and gives infinity in float.
    /// </summary>
    public virtual Vector2 AutoResize(int screenWidth, int screenHeight)
    {
        float resizeRatioWidth = UnityBuiltins.parseFloat(Screen.width) / UnityBuiltins.parseFloat(screenWidth);
        float resizeRatioHeight = UnityBuiltins.parseFloat(Screen.height) / UnityBuiltins.parseFloat(screenHeight);
        Vector2 resizeRatio = new Vector2(resizeRatioWidth, resizeRatioHeight);
        Debug.Log(RuntimeServices.op_Addition("resizeRatio:", resizeRatio));
        return resizeRatio;
    }

    /// <summary>
    /// Tears down every screen controller's content through its destroy method, then forces a
    /// garbage collection.
    /// </summary>
    public  virtual void destroyAll()
    {
        resourceCode.destroy();
        introCode.destroy();
        siriesCode.destroy();
        menuCode.destroy();
        playCode.destroy();
        missCode.destroy();
        successCode.destroy();

        System.GC.Collect();
    }

    public virtual void OnApplicationPause(bool pauseStatus)
    {
        if (suspend_resume_key == 123456)
        {
            if (pauseStatus == true)
            {
                Debug.Log("=== OnApplicationPause is Suspend!");
                GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("CancelAll");
                GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("ScheduleNormal_short", DataCode.LOCAL_PUSH_SHORT);
                GameObject.Find("SimpleAndroidNotificationsCode").SendMessage("ScheduleNormal_long", DataCode.LOCAL_PUSH_LONG);
                GameObject.Find("IgaworksAndroidInit").SendMessage("suspend");

                // Besides Awake and reviewCall, this is the only saveData call in this class, so
                // progress changed during play is persisted when the app is suspended.
                saveData();
            }
            else
            {
                Debug.Log("=== OnApplicationPause is Resume!");
            }
        }
    }

    public  virtual void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Arms a screen change: type 0 starts the fade_out animation and waits 0.5 seconds, type 1
    /// switches on the next LateUpdate with no fade, and any other type keeps the previous
    /// change_state_timer and skips the fade.
    /// </summary>
    public virtual void  setChangeState(int state, int type)
    {
        if (type == 0)
        {
            // The fade object is created once and kept; updateChangeState later plays fade_in on
            // the same object, so a type 0 change must have passed through here first.
            if (objectFadeBase == null) objectFadeBase = (GameObject)Instantiate(prefabFadeBase);
            setAnimation((Animation)objectFadeBase.transform.Find("anim").GetComponent(typeof(Animation)), "fade_out");
            change_state_timer = 0.5f;
        }
        if (type == 1)
        {
            change_state_timer = 0;
        }

        change_state = state;
        change_state_type = type;
    }

    /// <summary>
    /// Returns true on every frame a change is pending, including the frame it completes, which
    /// makes LateUpdate skip all other work. With type 0 at 60 frames per second the 0.5 second
    /// timer runs out after about 30 frames; then fade_in starts, the target's init runs and
    /// change_state returns to STATE_NULL.
    /// </summary>
    public virtual bool updateChangeState()
    {
        bool result = false;

        if (change_state != STATE_NULL)
        {
            result = true;
            change_state_timer -= Time.deltaTime;
            if (change_state_timer <= 0)
            {
                if (change_state_type == 0) setAnimation((Animation)objectFadeBase.transform.Find("anim").GetComponent(typeof(Animation)), "fade_in");
                // A change_state not listed here is cleared without any init.
                switch (change_state)
                {
                    case STATE_RESOURCE: resourceCode.init(); break;
                    case STATE_INTRO: introCode.init(); break;
                    case STATE_SIRIES: siriesCode.init(); break;
                    case STATE_MENU: menuCode.init(); break;
                    case STATE_PLAY: playCode.init(); break;
                    case STATE_MISS: missCode.init(); break;
                    case STATE_SUCCESS: successCode.init(); break;
                }
                change_state = STATE_NULL;
            }
        }

        return result;
    }

    /// <summary>
    /// Consumes the code: each of the two input slots holding it is reset to 0, so a second
    /// checkInput for the same code in the same frame returns false.
    /// </summary>
    public virtual bool checkInput(int code)
    {
        int i = 0;
        bool result = false;
        for (i = 0; i < 2; i++)
        {
            if (InputCode.input_status[i] == code)
            {
                InputCode.input_status[i] = 0;
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Same scan as checkInput but leaves the slots untouched, so later checks still see the press.
    /// </summary>
    public virtual bool checkInputNotChangeNull(int code)
    {
        int i = 0;
        bool result = false;
        for (i = 0; i < 2; i++)
        {
            if (InputCode.input_status[i] == code)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Tests the two rollover slots of InputCode instead of the pressed slots, without clearing
    /// them.
    /// </summary>
    public virtual bool checkInputRollOverStatus(int code)
    {
        int i = 0;
        bool result = false;
        for (i = 0; i < 2; i++)
        {
            if (InputCode.input_rollover_status[i] == code)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Read-and-clear: returns the stored button code once and -1 on later calls until a new value
    /// is set.
    /// </summary>
    public virtual int checkUIButtonInput()
    {
        int result = -1;

        result = ui_button_input_status;
        ui_button_input_status = -1;

        return result;
    }

    /// <summary>
    /// Each frame walks a priority chain and returns at the first busy stage: a pending screen
    /// change, the wait timer, a non-zero video status, a counting rectangle timer, a shown trap
    /// ad, a playing rewarded video or the review dialog. InputCode.clearInput is only reached on
    /// the path that dispatches to a screen.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (true == updateChangeState()) return;

        if (wait_timer != 0)
        {
            // Clamped to 0 on the frame it runs out so the next frame takes the else branch.
            wait_timer -= Time.deltaTime;
            if (wait_timer <= 0) wait_timer = 0;
        }
        else
        {
            // 非スタンバイ時にビデオ再生用の２回目のコールバックを弾く
            if (iron_source_video_status != 0)
            {
                if (iron_source_video_status == 2)
                {
                    iron_source_video_status = 0;
                }
            }
            else
            {
                // While a rectangle ad is counting down, the rest of the frame, screen processing
                // included, is skipped; on the frame it fires runRectangle returns false and
                // processing goes on.
                if (true == runRectangle()) return;

                // Debug keys move the trap ad holder up or down by 0.05 and show the new y;
                // checkInput consumes the press, so the DEBUG0 and DEBUG1 checks further down
                // never see the same press.
                if (true == checkInput(InputCode.INPUT_BUTTON_DEBUG0))
                {
                    var ty = objectRectangleTrapBase.transform.Find("base/ad").localPosition.y + 0.05f;

                    var temp_vec = objectRectangleTrapBase.transform.Find("base/ad").localPosition;
                    temp_vec.y = ty;
                    objectRectangleTrapBase.transform.Find("base/ad").localPosition = temp_vec;

                    ((TextMesh)GameObject.Find("DebugText").GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(">>>", objectRectangleTrapBase.transform.Find("base/ad").localPosition.y);
                }

                if (true == checkInput(InputCode.INPUT_BUTTON_DEBUG1))
                {
                    var ty = objectRectangleTrapBase.transform.Find("base/ad").localPosition.y - 0.05f;

                    var temp_vec = objectRectangleTrapBase.transform.Find("base/ad").localPosition;
                    temp_vec.y = ty;
                    objectRectangleTrapBase.transform.Find("base/ad").localPosition = temp_vec;

                    ((TextMesh)GameObject.Find("DebugText").GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(">>>", objectRectangleTrapBase.transform.Find("base/ad").localPosition.y);
                }
                
                // After hideRectangle the type is back to normal, so the trap check below lets the
                // frame continue.
                if (checkInput(InputCode.INPUT_BUTTON_AD_CLOSE))
                {
                    SoundCode.playSE(SoundCode.SE_SELECT, true);
                    hideRectangle();
                }

                // While a trap ad is on screen, only the debug keys and the close button are
                // handled; screen processing and clearInput wait until it is closed.
                if (rectangle_type == RECTANGLE_TYPE_TRAP) return;

                // The reward is granted once per video: present is cleared first, then the action
                // for the current screen runs, and play is cleared last. On STATE_MISS the switch
                // to STATE_SUCCESS uses type 1, so it happens on the next frame without a fade.
                if (admob_movie_play == true)
                {
                    if (admob_movie_present == true)
                    {
                        Debug.Log("---getPresent 0...");

                        admob_movie_present = false;
                        if (main_state == STATE_PLAY) playCode.openHint2();
                        if (main_state == STATE_MISS) setChangeState(STATE_SUCCESS, 1);
                        if (main_state == STATE_INTRO) {
                            Debug.Log("---getPresent 1...");
                            if(use_open_rakuten_timer == true){
                                use_open_rakuten_timer = false;
                                introCode.setOpenRakutenTimer(1);
                            }
                        }

                        admob_movie_play = false;
                    }
                }
                else
                {
                    if (maio_movie_play == true)
                    {
                        // SetPresent(0) consumes the result so the reward action runs once; only
                        // the intro screen gets an action here, and unlike the other video path
                        // this block does not stop the frame.
                        if (((MaioInitializer)GameObject.Find("MaioInitializer").GetComponent(typeof(MaioInitializer))).CheckPresent() == 1)
                        {
                            ((MaioInitializer)GameObject.Find("MaioInitializer").GetComponent(typeof(MaioInitializer))).SetPresent(0);
                            
                            if(main_state == STATE_INTRO){
                                if(use_open_rakuten_timer == true){
                                    use_open_rakuten_timer = false;
                                    introCode.setOpenRakutenTimer(1);
                                }
                            }

                            maio_movie_play = false;
                        }
                    }

                    // Either answer closes the dialog; YES also marks the app as reviewed and
                    // opens the review URL through reviewCall, and with show_review_type 1 it
                    // opens the hint as well.
                    if (show_review == true)
                    {
                        if (checkInput(InputCode.INPUT_BUTTON_YES))
                        {
                            SoundCode.playSE(SoundCode.SE_SELECT, true);
                            show_review = false;
                            showReview(false);
                            reviewCall();
                            if (show_review_type == 1) playCode.openHint2();
                        }
                        if (checkInput(InputCode.INPUT_BUTTON_NO))
                        {
                            SoundCode.playSE(SoundCode.SE_SELECT, true);
                            show_review = false;
                            showReview(false);
                        }
                    }
                    else
                    {

                        // These debug keys reach the native ad object only when no earlier DEBUG0
                        // or DEBUG1 check in this frame consumed them.
                        if (checkInput(InputCode.INPUT_BUTTON_DEBUG0)) GameObject.Find("AdMobNativeExpressAdCode").SendMessage("_heightUp");
                        if (checkInput(InputCode.INPUT_BUTTON_DEBUG1)) GameObject.Find("AdMobNativeExpressAdCode").SendMessage("_heightDown");
                        if (checkInput(InputCode.INPUT_BUTTON_DEBUG2)) GameObject.Find("AdMobNativeExpressAdCode").SendMessage("_zoomUp");
                        if (checkInput(InputCode.INPUT_BUTTON_DEBUG3)) GameObject.Find("AdMobNativeExpressAdCode").SendMessage("_zoomDown");
                        if (checkInput(InputCode.INPUT_BUTTON_DEBUG4))
                        {
                            // Shows the scale from a 320 by 568 reference to the current screen in
                            // the debug text.
                            Vector2 resize = AutoResize(320, 568);

                            ((TextMesh)GameObject.Find("DebugText").GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("v2:", resize);
                        }

                        switch (main_state)
                        {
                            // First dispatch: applies the saved volume to BGM and SE, unlocks
                            // suspend handling and starts the resource screen.
                            case STATE_NULL:

                                SoundCode.setBGMVolume(data_volume);
                                SoundCode.setSEVolume(data_volume);


                                suspend_resume_key = 123456;
                                resourceCode.init();
                                break;
                            case STATE_RESOURCE: resourceCode.process(); break;
                            case STATE_INTRO: introCode.process(); break;
                            case STATE_SIRIES: siriesCode.process(); break;
                            case STATE_MENU: menuCode.process(); break;
                            case STATE_PLAY: playCode.process(); break;
                            case STATE_MISS: missCode.process(); break;
                            case STATE_SUCCESS: successCode.process(); break;
                        }
                        // Input is cleared after the screen has processed it, so unconsumed
                        // presses do not carry over to the next frame.
                        InputCode.clearInput();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewinds the clip and forces forward speed 1 before playing, so a clip last played in reverse
    /// or left at its end restarts from the beginning.
    /// </summary>
    public virtual void setAnimation(Animation anim, string anim_str)
    {
        anim[anim_str].speed = 1;
        anim[anim_str].time = 0;
        anim.Play(anim_str);
    }

    /// <summary>
    /// Rewinds and plays but keeps the clip's current speed, for example a negative value set
    /// earlier.
    /// </summary>
    public virtual void setAnimationNonSetSpeed(Animation anim, string anim_str)
    {
        anim[anim_str].time = 0;
        anim.Play(anim_str);
    }

    /// <summary>
    /// Resets the named clip's speed and time, then stops every clip on the Animation component,
    /// not only the named one.
    /// </summary>
    public virtual void stopAnimation(Animation anim, string anim_str)
    {
        anim[anim_str].speed = 1;
        anim[anim_str].time = 0;
        anim.Stop();
    }

    public virtual bool checkIsPlayAnimation(Animation anim, string anim_str)
    {
        bool result = false;

        if (anim.IsPlaying(anim_str))
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Enables or disables the named AnimationState without starting or stopping playback.
    /// </summary>
    public virtual void enabledAnimation(Animation anim, string anim_str, bool flag)
    {
        anim[anim_str].enabled = flag;
    }

    public virtual void loadData()
    {
        int i = 0;

        // PlayerPrefs returns 0 for a missing key, so a fresh install finds check equal to 0 and
        // takes the reset branch; data_hint_count is not set there and keeps its field value of 0.
        if (PlayerPrefs.GetInt("check") == 0)
        {
            Debug.Log("=== RESET DATA ===");
            PlayerPrefs.SetInt("check", 1);

            data_volume = 1f;
            data_is_review = 0;
            for (i = 0; i < DataCode.STAGE_MAX; i++)
            {
                data_clear[i] = 0;
                data_hint[i] = 0;
            }
            data_retention = 0;
            data_line_keyward = 0;
        }
        else
        {
            Debug.Log("=== CONTINUE DATA ===");
            data_volume = PlayerPrefs.GetFloat("data_volume");
            // saveData stores data_is_review as a float, so it is read back as a float and cast to
            // int.
            data_is_review = (int)PlayerPrefs.GetFloat("data_is_review");
            data_hint_count = PlayerPrefs.GetInt("data_hint_count");
            for (i = 0; i < DataCode.STAGE_MAX; i++)
            {
                // Keys are built per stage index, for example data_clear[3] and data_hint[3] for
                // stage 3, the same names saveData writes.
                data_clear[i] = PlayerPrefs.GetInt("data_clear[" + i + "]");
                data_hint[i] = PlayerPrefs.GetInt("data_hint[" + i + "]");
            }
            data_retention = PlayerPrefs.GetInt("data_retention");
            data_line_keyward = PlayerPrefs.GetInt("data_line_keyward");
        }
    }

    /// <summary>
    /// Writes every persisted field plus the check marker, so a later loadData takes the continue
    /// branch.
    /// </summary>
    public virtual void saveData()
    {
        int i = 0;

        Debug.Log("=== SAVE DATA ===");
        PlayerPrefs.SetInt("check", 1);
        PlayerPrefs.SetFloat("data_volume", data_volume);
        PlayerPrefs.SetFloat("data_is_review", data_is_review);
        PlayerPrefs.SetInt("data_hint_count", data_hint_count);

        for (i = 0; i < DataCode.STAGE_MAX; i++)
        {
            PlayerPrefs.SetInt("data_clear[" + i + "]", data_clear[i]);
            PlayerPrefs.SetInt("data_hint[" + i + "]", data_hint[i]);
        }
        PlayerPrefs.SetInt("data_retention", data_retention);
        PlayerPrefs.SetInt("data_line_keyward", data_line_keyward);
    }

    /// <summary>
    /// The reviewed flag is saved before the URL is opened, so it is already stored when the app
    /// hands over to the browser.
    /// </summary>
    public virtual void reviewCall()
    {
        data_is_review = 1;
        saveData();
        Application.OpenURL(DataCode.ANDROID_REVIEW_URL);
    }

    /// <summary>
    /// Sets the dialog text from show_review_type, 0 for the automatic prompt and 1 for the hint
    /// prompt; any other value keeps the text from the last showing.
    /// </summary>
    public virtual void showReview(bool flag)
    {
        if (flag)
        {
            if (show_review_type == 0) ((Text)objectReviewBase.transform.Find("base/Canvas/Text").GetComponent(typeof(Text))).text = DataCode.DIALOG_REVIEW_AUTO;
            else if (show_review_type == 1) ((Text)objectReviewBase.transform.Find("base/Canvas/Text").GetComponent(typeof(Text))).text = DataCode.DIALOG_REVIEW_HINT;
            objectReviewBase.SetActive(true);
        }
        else objectReviewBase.SetActive(false);
    }

    /// <summary>
    /// Same first-run pattern as loadData but with its own firebase_check key, so the launch
    /// counter resets independently of the game data.
    /// </summary>
    public virtual void loadFirebaseData()
    {
        if (PlayerPrefs.GetInt("firebase_check") == 0)
        {
            Debug.Log("=== FIREBASE RESET DATA ===");
            PlayerPrefs.SetInt("firebase_check", 1);

            firebase_launch_count = 0;
        }
        else
        {
            Debug.Log("=== FIREBASE CONTINUE DATA ===");
            firebase_launch_count = PlayerPrefs.GetInt("firebase_launch_count");
        }
    }

    public virtual void saveFirebaseData()
    {
        Debug.Log("=== FIREBASE SAVE DATA ===");
        PlayerPrefs.SetInt("firebase_check", 1);
        PlayerPrefs.SetInt("firebase_launch_count", firebase_launch_count);
    }

    /// <summary>
    /// Types 0 to 2 share an image named filename plus .png with a message: 0 uses a fixed text,
    /// and 1 and 2 put the stage name into the &lt;title&gt; placeholder. Types 3 and 4 share text
    /// only through snsLinkTwitter, and other types do nothing.
    /// </summary>
    public virtual void shareCall(int type, int index, string filename)
    {
        string message0 = null;
        string share_file_name = null;

        Debug.Log(RuntimeServices.op_Addition("###filename:", filename));

        if (type == 0)
        {
            share_file_name = RuntimeServices.op_Addition(filename, ".png");

            GameObject.Find("Sap2Tcp2Share").SendMessage("setText", DataCode.TWITTER_MESSAGE0);
            GameObject.Find("Sap2Tcp2Share").SendMessage("setName", share_file_name);
            GameObject.Find("Sap2Tcp2Share").SendMessage("share");
        }
        if (type == 1)
        {
            share_file_name = RuntimeServices.op_Addition(filename, ".png");
            // The index is relative to the selected group, so setGroupData must have set
            // first_index; with first_index 20 and index 3 the name of stage 23 is used.
            message0 = DataCode.TWITTER_MESSAGE1.Replace("<title>", DataCode.getData_STAGE_NAME(index + first_index));

            GameObject.Find("Sap2Tcp2Share").SendMessage("setText", message0);
            GameObject.Find("Sap2Tcp2Share").SendMessage("setName", share_file_name);
            GameObject.Find("Sap2Tcp2Share").SendMessage("share");
        }
        if (type == 2)
        {
            share_file_name = RuntimeServices.op_Addition(filename, ".png");
            message0 = DataCode.TWITTER_MESSAGE2.Replace("<title>", DataCode.getData_STAGE_NAME(index + first_index));

            GameObject.Find("Sap2Tcp2Share").SendMessage("setText", message0);
            GameObject.Find("Sap2Tcp2Share").SendMessage("setName", share_file_name);
            GameObject.Find("Sap2Tcp2Share").SendMessage("share");
        }
        if (type == 3)
        {
            snsLinkTwitter(DataCode.TWITTER_MESSAGE3,string.Empty);
        }
        if (type == 4)
        {
            snsLinkTwitter(DataCode.TWITTER_MESSAGE4,string.Empty);
        }
    }

    /// <summary>
    /// An empty texture_str shares the text alone, otherwise the string is passed as the image
    /// argument; a single space is passed as the second argument in both cases.
    /// </summary>
    public virtual void snsLinkTwitter(string str,string texture_str)
    {
        if(texture_str == string.Empty) SocialConnector.Share(str," ");
        else SocialConnector.Share(str," ",texture_str);
    }

    /// <summary>
    /// Cancels any armed rectangle; with a timer of 0 runRectangle shows nothing.
    /// </summary>
    public virtual void initRectangle()
    {
        rectangle_type = RECTANGLE_TYPE_NORMAL;
        rectangle_timer = 0;
    }

    /// <summary>
    /// Arms a rectangle ad rather than showing it; runRectangle shows it when rectangle_timer runs
    /// out. Normal ads wait 0.1 seconds and traps wait trap_time.
    /// </summary>
    public virtual void showRectangle(int trap_type, float trap_time,int index)
    {
        if (trap_type == RECTANGLE_TYPE_COUNT_TRAP)
        {
            // Count traps fire every Nth call per index: if DataCode.TRAP_COUNT0 were 3 and the
            // counter had just been reloaded, calls 1 and 2 arm a normal ad and call 3 arms a trap
            // and reloads to 3. index must lie in 0 to 4, the length of trap_counts.
            trap_counts[index] = trap_counts[index] - 1;
            if (trap_counts[index] <= 0)
            {
                switch (index)
                {
                    case 0: trap_counts[index] = DataCode.TRAP_COUNT0; break;
                    case 1: trap_counts[index] = DataCode.TRAP_COUNT1; break;
                    case 2: trap_counts[index] = DataCode.TRAP_COUNT2; break;
                    case 3: trap_counts[index] = DataCode.TRAP_COUNT3; break;
                    case 4: trap_counts[index] = DataCode.TRAP_COUNT4; break;
                }

                rectangle_type = RECTANGLE_TYPE_TRAP;
                rectangle_timer = trap_time;
            }
            else
            {

                rectangle_type = RECTANGLE_TYPE_NORMAL;
                rectangle_timer = 0.1f;
            }
        }

        else if (trap_type == RECTANGLE_TYPE_NORMAL)
        {
            rectangle_type = RECTANGLE_TYPE_NORMAL;
            rectangle_timer = 0.1f;
        }

        else if (trap_type == RECTANGLE_TYPE_TRAP)
        {
            rectangle_type = RECTANGLE_TYPE_TRAP;
            rectangle_timer = trap_time;
        }

        // With OFF_TRAP set, a trap becomes an interstitial shown at once from the network chosen
        // by USE_INTERSTITIAL_IRON_SOURCE, and the rectangle is cancelled.
        if (DataCode.OFF_TRAP == 1 && rectangle_type == RECTANGLE_TYPE_TRAP)
        {
            initRectangle();
            if (DataCode.USE_INTERSTITIAL_IRON_SOURCE == 0)
            {
                GameObject.Find("AdMobInterstitialCode").SendMessage("ShowInterstitial");
                interstitial_load = false;
            }
            else
            {
                GameObject.Find("IronSourceCode").SendMessage("interstitial_show");
                interstitial_load = false;
            }
        }

        // On devices whose model contains iPad the result is forced to a normal ad after 0.1
        // seconds, even after the interstitial path above; runRectangle only logs on those
        // devices, so no rectangle appears.
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            Debug.Log("#########:yes iPad");
            rectangle_type = RECTANGLE_TYPE_NORMAL;
            rectangle_timer = 0.1f;
        }
        else
        {
            Debug.Log("#########:no iPad");
        }
    }

    public virtual int checkTypeRectangle()
    {
        return rectangle_type;
    }

    /// <summary>
    /// Counts rectangle_timer down and, on the frame it reaches 0, shows the armed ad; returns true
    /// only while the timer is still running.
    /// </summary>
    public virtual bool runRectangle()
    {
        int ad_flag = 0;

        if (rectangle_timer != 0)
        {
            rectangle_timer -= Time.deltaTime;
            if (rectangle_timer <= 0)
            {
                rectangle_timer = 0;

                if (SystemInfo.deviceModel.Contains("iPad"))
                {
                    Debug.Log("#########:yes iPad");
                }
                else
                {
                    Debug.Log("#########:no iPad");

                    // Normal ad: the banner is hidden and one rectangle is shown in slot 0, either
                    // from the second rectangle object or from the network picked by
                    // NORMAL_RECTANGLE_PERCENT.
                    if (rectangle_type == RECTANGLE_TYPE_NORMAL)
                    {
                        objectRectangleNormalBase.SetActive(true);
                        if (DataCode.USE_BANNER_IRON_SOURCE == 0) GameObject.Find("AdMobBannerCode").SendMessage("HideBanner");
                        else GameObject.Find("IronSourceCode").SendMessage("banner_hide");

                        if (DataCode.USE_RECTANGLE2 == 1) GameObject.Find("AdMobMediumRectangleCode2").SendMessage("ShowMediumRectangle");
                        else
                        {
                            ad_flag = checkRectangleAdPercent(DataCode.NORMAL_RECTANGLE_PERCENT);
                            if (ad_flag == 0) GameObject.Find("AdMobMediumRectangleCode").SendMessage("ShowMediumRectangle", 0);
                            else if (ad_flag == 1) showFive(0);
                            else if (ad_flag == 2) showADGRectangle(0);
                        }
                    }

                    if (rectangle_type == RECTANGLE_TYPE_TRAP)
                    {
                        // Trap ad: the holder moves to the offset picked by rectangle_v_type, slot
                        // 0 ads are hidden, and slot 1, Five type 1 or the
                        // ADGenerationRectangleCode type 1 is shown according to
                        // TRAP_RECTANGLE_PERCENT.
                        var v_set = rectangle_v_array[rectangle_v_type];

                        var temp_vec = objectRectangleTrapBase.transform.Find("base/ad").localPosition;
                        temp_vec.y = v_set;
                        objectRectangleTrapBase.transform.Find("base/ad").localPosition = temp_vec;


                        objectRectangleTrapBase.SetActive(true);
                        if (DataCode.USE_BANNER_IRON_SOURCE == 0) GameObject.Find("AdMobBannerCode").SendMessage("HideBanner");
                        else GameObject.Find("IronSourceCode").SendMessage("banner_hide");

                        if (DataCode.USE_RECTANGLE2 == 1) GameObject.Find("AdMobMediumRectangleCode2").SendMessage("HideMediumRectangle");
                        else
                        {
                            GameObject.Find("AdMobMediumRectangleCode").SendMessage("HideMediumRectangle", 0);
                            // Only a shown Five ad is removed: hideFive rebuilds the layout
                            // unloaded, and the pick below may show Five in the trap slot.
                            if (five_show_flag) hideFive();
                            hideADGRectangle();
                        }
                        ad_flag = checkRectangleAdPercent(DataCode.TRAP_RECTANGLE_PERCENT);
                        if (ad_flag == 0) GameObject.Find("AdMobMediumRectangleCode").SendMessage("ShowMediumRectangle", 1);
                        else if (ad_flag == 1) showFive(1);
                        else if (ad_flag == 2) showADGRectangle(1);
                    }
                }
            }
        }
        return (rectangle_timer == 0) ? false : true;
    }

    /// <summary>
    /// Closes whatever rectangle is up, brings the banner back and reloads every rectangle so the
    /// next showing has a fresh ad; type and timer are reset on all devices, iPad included.
    /// </summary>
    public virtual void hideRectangle()
    {
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            Debug.Log("#########:yes iPad");
        }
        else
        {
            Debug.Log("#########:no iPad");

            objectRectangleTrapBase.SetActive(false);
            objectRectangleNormalBase.SetActive(false);
            if (DataCode.USE_BANNER_IRON_SOURCE == 0) GameObject.Find("AdMobBannerCode").SendMessage("ShowBanner");
            else GameObject.Find("IronSourceCode").SendMessage("banner_show");

            if (DataCode.USE_RECTANGLE2 == 1) GameObject.Find("AdMobMediumRectangleCode2").SendMessage("HideMediumRectangle");
            else
            {
                GameObject.Find("AdMobMediumRectangleCode").SendMessage("HideMediumRectangle", 0);
                // Called unconditionally, so the Five layout is rebuilt and starts a new load on
                // every close.
                hideFive();
                hideADGRectangle();
            }
            GameObject.Find("AdMobMediumRectangleCode").SendMessage("HideMediumRectangle", 1);

            if (rectangle_type == RECTANGLE_TYPE_NORMAL)
            {
                if (DataCode.USE_RECTANGLE2 == 1)
                {
                    GameObject.Find("AdMobMediumRectangleCode2").SendMessage("DestroyMediumRectangle");
                    GameObject.Find("AdMobMediumRectangleCode2").SendMessage("SetMediumRectangle");
                }
                else
                {
                    GameObject.Find("AdMobMediumRectangleCode").SendMessage("DestroyMediumRectangle", 0);
                    GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 0);
                }
                GameObject.Find("AdMobMediumRectangleCode").SendMessage("DestroyMediumRectangle", 1);

                // Random.Range with int bounds excludes 6, so the new offset index is 0 to 5; it
                // is sent before slot 1 is set up again, and runRectangle uses the same index to
                // place the next trap holder.
                rectangle_v_type = UnityEngine.Random.Range(0, 6);
                GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetVType", rectangle_v_type);

                GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 1);
            }

            if (rectangle_type == RECTANGLE_TYPE_TRAP)
            {
                if (DataCode.USE_RECTANGLE2 == 1)
                {
                    GameObject.Find("AdMobMediumRectangleCode2").SendMessage("DestroyMediumRectangle");
                    GameObject.Find("AdMobMediumRectangleCode2").SendMessage("SetMediumRectangle");
                }
                else
                {
                    GameObject.Find("AdMobMediumRectangleCode").SendMessage("DestroyMediumRectangle", 0);
                    GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 0);
                }
                GameObject.Find("AdMobMediumRectangleCode").SendMessage("DestroyMediumRectangle", 1);

                rectangle_v_type = UnityEngine.Random.Range(0, 6);
                GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetVType", rectangle_v_type);

                GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 1);
            }

        }
        rectangle_type = RECTANGLE_TYPE_NORMAL;
        rectangle_timer = 0;
    }

    public virtual void firebaseLaunch()
    {
        firebase_launch_count++;
        saveFirebaseData();
        // The count is raised and saved before sending, so the third launch sends a string ending
        // in ',3'.
        GameObject.Find("FirebaseAnalyticsCode").SendMessage("AnalyticsSend", RuntimeServices.op_Addition("起動,起動,", firebase_launch_count));
    }

    public virtual void firebaseClear(int stage)
    {
        // Sends a fixed label pair followed by the cleared stage number, separated by commas.
        GameObject.Find("FirebaseAnalyticsCode").SendMessage("AnalyticsSend", RuntimeServices.op_Addition("達成ステージ,達成ステージ,", stage));
    }

    public virtual void firebasePlayStage(int stage)
    {
        // Builds the label plus stage, a comma, the label, a comma and the stage again; for stage
        // 12 that is the label with 12 appended, then the label, then 12.
        GameObject.Find("FirebaseAnalyticsCode").SendMessage("AnalyticsSend", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("プレイ問題", stage), ",プレイ問題,"), stage));
    }

    /// <summary>
    /// Sends the retention event once: only while data_retention is 0, and only when all of the
    /// first 40 data_clear entries equal DataCode.STAGE_CLEAR. The local max of 40 hides the static
    /// max field, and data_retention becomes 1 in memory and reaches PlayerPrefs on the next
    /// saveData.
    /// </summary>
    public virtual void checkAndSendRetention()
    {
        int i = 0;
        int count = 0;
        int max = 40;

        if (data_retention == 0)
        {
            for (i = 0; i < max; i++)
            {
                if (data_clear[i] == DataCode.STAGE_CLEAR) count++;
            }

            if (count == max)
            {
                GameObject.Find("IgaworksAndroidInit").SendMessage("retention");
                Debug.Log("########## Retention:40clear ########## from Android...");

                data_retention = 1;
            }
        }
    }

    /// <summary>
    /// Marks every stage cleared in memory only; PlayerPrefs is updated on the next saveData.
    /// </summary>
    public virtual void debugSetAllClear()
    {
        int i = 0;

        for (i = 0; i < DataCode.STAGE_MAX; i++)
        {
            data_clear[i] = DataCode.STAGE_CLEAR;
        }

        Debug.Log("########## Debug Set Retention Data OK...");
    }

    /// <summary>
    /// Setters that only log and store the flag; admob_movie_play and admob_movie_present drive the
    /// reward block in LateUpdate.
    /// </summary>
    public virtual void callAdMobMovieLoad(bool flag)
    {
        Debug.Log(RuntimeServices.op_Addition("---callAdMobMovieLoad:", flag));
        admob_movie_load = flag;
    }

    public virtual void callAdMobMoviePlay(bool flag)
    {
        Debug.Log(RuntimeServices.op_Addition("---callAdMobMoviePlay:", flag));
        admob_movie_play = flag;
    }

    public virtual void callAdMobMoviePresent(bool flag)
    {
        Debug.Log(RuntimeServices.op_Addition("---callAdMobMoviePresent:", flag));
        admob_movie_present = flag;
    }

    /// <summary>
    /// Initialises the Five SDK with the small smartphone format, creates a layout as wide as the
    /// shorter screen side and starts loading it; hideFive calls this again for every rebuild.
    /// </summary>
    public virtual void setupFive()
    {
        FiveAdConfig config = new FiveAdConfig("YOUR_FIVE_APP_ID");
        config.formats.Add(FiveAdFormat.SmartPhoneSmall);
        config.isTest = false;
        FiveAd.Initialize(config, GameObject.Find("FiveAdObject"));
        FiveAd.EnableLoading(true);

        custom = new FiveAdCustomLayout("YOUR_FIVE_SLOT_ID", System.Math.Min(Screen.width, Screen.height));
        custom.LoadAd();
    }

    /// <summary>
    /// Places the loaded ad centred horizontally: type 0 at the bottom above a margin of 2% of the
    /// screen height, type 1 mid-screen with the trap holder shown at offset 3. On a 1080 by 1920
    /// screen with a 1000 by 600 ad, x is 40, the margin 38, and y is 1282 for type 0 and 622 for
    /// type 1.
    /// </summary>
    public virtual void showFive(int type)
    {
        if (custom.GetState() == FiveAdState.Loaded)
        {
            int b_width = custom.GetWidth();
            int b_height = custom.GetHeight();
            float panel_y_float = Screen.height * 0.02f;
            int panel_y = (int)panel_y_float;

            int x_set = Screen.width / 2 - b_width / 2;
            int y_set = 0;
            if (type == 0) y_set = Screen.height - b_height - panel_y;
            if (type == 1)
            {
                rectangle_v_type = 3;
                var v_set = rectangle_v_array[rectangle_v_type];

                var temp_vec = objectRectangleTrapBase.transform.Find("base/ad").localPosition;
                temp_vec.y = v_set;
                objectRectangleTrapBase.transform.Find("base/ad").localPosition = temp_vec;


                objectRectangleTrapBase.SetActive(true);

                y_set = Screen.height / 2 - b_height / 2 - panel_y;
            }

            custom.Add(x_set, y_set);
        }

        // The flag is set even when the layout was not loaded and nothing was added.
        five_show_flag = true;
    }

    /// <summary>
    /// Removes the layout and builds a new one that starts loading; five_show_flag is cleared
    /// afterwards.
    /// </summary>
    public virtual void hideFive()
    {
        custom.Remove();
        setupFive();

        five_show_flag = false;
    }

    /// <summary>
    /// This network is driven only through messages to the ADGenerationRectangleCode object; setup
    /// and every hide are followed by callLoad so an ad is loading for the next show.
    /// </summary>
    public virtual void setupADGRectangle()
    {
        GameObject.Find("ADGenerationRectangleCode").SendMessage("callSetup");
        loadADGRectangle();
    }

    public virtual void showADGRectangle(int type)
    {
        GameObject.Find("ADGenerationRectangleCode").SendMessage("callShow", type);
    }

    public virtual void hideADGRectangle()
    {
        GameObject.Find("ADGenerationRectangleCode").SendMessage("callHide");
        loadADGRectangle();
    }

    public virtual void loadADGRectangle()
    {
        GameObject.Find("ADGenerationRectangleCode").SendMessage("callLoad");
    }

    /// <summary>
    /// Picks the network for one rectangle from a comma-separated percent string for AdMob, Five
    /// and the ADGenerationRectangleCode network, returning 0, 1 or 2.
    /// </summary>
    public virtual int checkRectangleAdPercent(string str)
    {
        int percent_admob = 0;
        int percent_five = 0;
        int percent_adg = 0;
        int result = 0;

        // The string needs at least three fields; with fewer, the index lookups below throw.
        string[] split_str_array = str.Split(',');

        percent_admob = UnityBuiltins.parseInt(split_str_array[0]);
        percent_five = UnityBuiltins.parseInt(split_str_array[1]);
        percent_adg = UnityBuiltins.parseInt(split_str_array[2]);

        // Random.Range with int bounds excludes 100, so num runs from 1 to 100.
        int num = UnityEngine.Random.Range(0, 100) + 1;
        // Each non-zero range uses a closed upper bound, and the next range starts just above the
        // previous upper bound. With "50,30,20": num 1..50 gives AdMob (0), 51..80 gives Five (1)
        // and 81..100 gives the third network (2). If no branch matches, for example when the
        // percents add up to less than 100, the default result 0 is returned.
        if (percent_admob != 0 && 0 <= num && num <= percent_admob)
        {
            result = 0;
        }
        if (percent_five != 0 && percent_admob < num && num <= percent_admob + percent_five)
        {
            result = 1;
        }
        if (percent_adg != 0 && percent_admob + percent_five < num && num <= percent_admob + percent_five + percent_adg)
        {
            result = 2;
        }

        Debug.Log("### ### ### ### ### show ad num:"+result);

        return result;
    }

    /// <summary>
    /// Scans every stage for the given group; with group stages at 10 to 19 it sets first_index 10,
    /// max 10 and end_index 20, an exclusive end. end_index matches the group's end only when its
    /// stages are consecutive, and an empty group leaves first_index -1, max 0 and end_index -1.
    /// </summary>
    public virtual void setGroupData(int group)
    {
        int i = 0;
        first_index = -1;
        end_index = -1;
        max = 0;

        for (i = 0; i < DataCode.STAGE_MAX; i++)
        {
            if (group == DataCode.getData_GROUP(i))
            {
                if (first_index == -1) first_index = i;
                max++;
            }
        }
        end_index = first_index + max;
    }

    /// <summary>
    /// Setters that log and store the video network's reports; the status value gates LateUpdate as
    /// described at iron_source_video_status.
    /// </summary>
    public virtual void setVideoCheck(bool flag)
    {
        Debug.Log(RuntimeServices.op_Addition("###---setVideoCheck:", flag));
        iron_source_video_check = flag;
    }

    public virtual void setVideoStatus(int num)
    {
        Debug.Log(RuntimeServices.op_Addition("###---setVideoStatus:", num));
        iron_source_video_status = num;
    }

    public virtual void setInterstitialClose(int num)
    {
        Debug.Log(RuntimeServices.op_Addition("###---setInterstitialClose:", num));
        iron_source_interstitial_close = num;
    }
}
