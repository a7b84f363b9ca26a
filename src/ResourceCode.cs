/*
 * Drives the loading state that fetches the remote data table and then sets up ads before handing
 * control to the intro. init tears down the active screen, sets the shared main_state to the
 * resource state and spawns the screen prefab. process is then called repeatedly and steps through
 * sub_state: 0 starts the download coroutine, 1 polls ConnectionCode's static status, 2 copies
 * counters from DataCode and messages the ad objects, and 3 waits on the retry popup. Start must
 * run first, because every other method goes through the two static references it looks up.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class ResourceCode : MonoBehaviour
{
    /// <summary>
    /// Filled by Start from fixed scene paths and shared by every instance, since they are static.
    /// </summary>
    public static MainProcessCode mainProcessCode;
    public static ConnectionCode connectionCode;
    /// <summary>
    /// Prefab set in the inspector; init instantiates it into the static objectResourceBase, which
    /// the popup and button lookups search by child path.
    /// </summary>
    public GameObject prefabResourceBase;
    public static GameObject objectResourceBase;

    #region Start
    public virtual void Start()
    {
        mainProcessCode = ((MainProcessCode)(GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode))));
        connectionCode = ((ConnectionCode)(GameObject.Find("System/ConnectionCode").GetComponent(typeof(ConnectionCode))));

    }
    #endregion

    #region init
    public virtual void init()
    {
        mainProcessCode.destroyAll();

        MainProcessCode.main_state = MainProcessCode.STATE_RESOURCE;
        MainProcessCode.sub_state = 0;
        MainProcessCode.wait_timer = 0;

        // Kept in a static field so destroy, process and the button handlers can all reach the
        // same instance.
        objectResourceBase = UnityEngine.Object.Instantiate(prefabResourceBase) as GameObject;
    }
    #endregion

    #region destroy
    public virtual void destroy()
    {

        // The null check lets destroy run before init or a second time without calling Destroy on
        // nothing.
        if (objectResourceBase != null)
        {
            UnityEngine.Object.Destroy(objectResourceBase);
            objectResourceBase = null;
            UnityEngine.Resources.UnloadAsset(objectResourceBase);
        }

    }
    #endregion

    #region process
    public virtual void process()
    {
        int i;

        switch (MainProcessCode.sub_state)
        {
            // The request starts once and the state moves on in the same call, so later frames do
            // not start the coroutine again.
            case 0:
                StartCoroutine(connectionCode.connectionDataTable());
                MainProcessCode.sub_state = 1;
                break;

            case 1:
                // A success moves on and an error opens the retry popup; any other value keeps
                // polling. connectionNull runs on both exits.
                if (ConnectionCode.connection_status == ConnectionCode.CONNECTION_SUCCESS)
                {
                    MainProcessCode.sub_state = 2;
                    MainProcessCode.wait_timer = 0;
                    connectionCode.connectionNull();
                }
                else if (ConnectionCode.connection_status == ConnectionCode.CONNECTION_ERROR)
                {
                    MainProcessCode.sub_state = 3;
                    connectionCode.connectionNull();
                    mainProcessCode.setAnimation(((Animation)(objectResourceBase.transform.Find("popupError/anim").GetComponent(typeof(Animation)))), "popup_in");
                }
                break;

            case 2:

                // Copies five trap and five interstitial counters from the loaded data;
                // SuccessCode later counts interstitial_counts[0] down from here.
                MainProcessCode.trap_counts[0] = DataCode.TRAP_COUNT0;
                MainProcessCode.trap_counts[1] = DataCode.TRAP_COUNT1;
                MainProcessCode.trap_counts[2] = DataCode.TRAP_COUNT2;
                MainProcessCode.trap_counts[3] = DataCode.TRAP_COUNT3;
                MainProcessCode.trap_counts[4] = DataCode.TRAP_COUNT4;

                MainProcessCode.interstitial_counts[0] = DataCode.INTERSTITIAL_COUNT0;
                MainProcessCode.interstitial_counts[1] = DataCode.INTERSTITIAL_COUNT1;
                MainProcessCode.interstitial_counts[2] = DataCode.INTERSTITIAL_COUNT2;
                MainProcessCode.interstitial_counts[3] = DataCode.INTERSTITIAL_COUNT3;
                MainProcessCode.interstitial_counts[4] = DataCode.INTERSTITIAL_COUNT4;

                MainProcessCode.ignore_count = DataCode.IGNORE_COUNT;

                // review becomes 1 only when data_is_review is 0 and the launch count equals one
                // of the first ten DIALOG_REVIEW_SHOWS entries; with entries {3, 10, ...} and a
                // launch count of 10 it is 1, so the review flags are set instead of loading TTAD.
                int review = 0;
                if (MainProcessCode.data_is_review == 0)
                {
                    for (i = 0; i < 10; i++)
                        if (DataCode.DIALOG_REVIEW_SHOWS[i] == MainProcessCode.firebase_launch_count)
                            review = 1;
                }

                if (review == 0)
                    GameObject.Find("TTADCode").SendMessage("LoadTTAD");
                else if (review == 1)
                {
                    MainProcessCode.show_review = true;
                    MainProcessCode.show_review_type = 0;
                }

                // Each message is sent by method name to a scene object found by name; if Find
                // returns null, the SendMessage call throws.
                GameObject.Find("AdMobRewardVideoCode").SendMessage("LoadRewardVideo");
                GameObject.Find("IronSourceCode").SendMessage("set_user_id");
                GameObject.Find("IronSourceCode").SendMessage("init");

                // A value of 0 sends the banner to the AdMobBannerCode object, and any other value
                // sends it to the IronSourceCode object.
                if (DataCode.USE_BANNER_IRON_SOURCE == 0)
                {
                    GameObject.Find("AdMobBannerCode").SendMessage("SetBanner");
                    GameObject.Find("AdMobBannerCode").SendMessage("ShowBanner");
                }
                else
                {
                    GameObject.Find("IronSourceCode").SendMessage("banner_load");
                    GameObject.Find("IronSourceCode").SendMessage("banner_show");
                }

                if (DataCode.USE_RECTANGLE2 == 1)
                    GameObject.Find("AdMobMediumRectangleCode2").SendMessage("SetMediumRectangle");
                else
                    GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 0);

                // Random.Range with int arguments excludes the upper bound, so the variant is 0 to
                // 5; it is stored in a shared field as well as sent.
                MainProcessCode.rectangle_v_type = UnityEngine.Random.Range(0, 6);
                GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetVType", MainProcessCode.rectangle_v_type);
                GameObject.Find("AdMobMediumRectangleCode").SendMessage("SetMediumRectangle", 1);

                // Both branches set interstitial_load, which SuccessCode.init checks before
                // loading again.
                if (DataCode.USE_INTERSTITIAL_IRON_SOURCE == 0)
                {
                    GameObject.Find("AdMobInterstitialCode").SendMessage("LoadInterstitial");
                    MainProcessCode.interstitial_load = true;
                }
                else
                {
                    GameObject.Find("IronSourceCode").SendMessage("interstitial_load");
                    MainProcessCode.interstitial_load = true;
                }



                // setChangeState leaves this state, so sub_state 2 runs once per init.
                mainProcessCode.setChangeState(MainProcessCode.STATE_INTRO, 0);
                break;

            case 3:
                // Retry sets sub_state back to 0, which restarts the download on the next call
                // while the error popup plays popup_out.
                if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_RETRY))
                {
                    SoundCode.playSE(SoundCode.SE_SELECT, true);
                    MainProcessCode.sub_state = 0;
                    mainProcessCode.setAnimation(((Animation)(objectResourceBase.transform.Find("popupError/anim").GetComponent(typeof(Animation)))), "popup_out");
                }
                break;
        }
    }
    #endregion
    
    #region error_button
    /// <summary>
    /// Shrinks the retry button to zero scale so it is hidden; error_INPUT_BUTTON_RETRY plays its
    /// button_in animation.
    /// </summary>
    public virtual void error_RESET_BUTTONS()
    {
        objectResourceBase.transform.Find("popupError/anim/base/INPUT_BUTTON_RETRY").localScale = Vector2.zero;
    }

    public virtual void error_INPUT_BUTTON_RETRY()
    {
        mainProcessCode.setAnimation(((Animation)(objectResourceBase.transform.Find("popupError/anim/base/INPUT_BUTTON_RETRY").GetComponent(typeof(Animation)))), "button_in");

    }
    #endregion 

    #region Main
    public virtual void Main()
    {

    }
    #endregion

}
