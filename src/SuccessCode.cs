/*
 * Shows the stage-cleared popup and the answer text, then lets the player go home, share or move
 * to the next stage. init spawns the screen, opens the popup with sound, particle effect and a
 * rectangle ad, and preloads an interstitial when none is marked loaded. process has two phases
 * chosen by popupShow. Closing the popup records the clear, unlocks the next stage, counts toward
 * an interstitial and saves. After that, the home, share and next buttons leave the state. Stage
 * indices are absolute, computed as stage_selected + first_index.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class SuccessCode : MonoBehaviour
{
    public GameObject prefabSuccessBase;
    public static GameObject objectSuccessBase;
    /// <summary>
    /// True while the popup is open: process then checks only the close buttons, and it checks the
    /// navigation buttons only after this is false.
    /// </summary>
    public static bool popupShow;
    public static MainProcessCode mainProcessCode;

    #region Start
    public virtual void Start()
    {
        mainProcessCode = ((MainProcessCode)(GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode))));
    }
    #endregion

    #region init
    public virtual void init()
    {
        mainProcessCode.destroyAll();


        MainProcessCode.main_state = MainProcessCode.STATE_SUCCESS;
        MainProcessCode.sub_state = 0;
        MainProcessCode.wait_timer = 0;

        objectSuccessBase = UnityEngine.Object.Instantiate(prefabSuccessBase) as GameObject;


        objectSuccessBase.transform.Find("popupShow").gameObject.SetActive(true);

        popupShow = false;
        // Clip 2 plays on the uncounted SE3 source.
        SoundCode.playSE(2, false);

        popupShow = true;

        mainProcessCode.setAnimation(((Animation)(objectSuccessBase.transform.Find("popupShow/anim").GetComponent(typeof(Animation)))), "popup_moment_in");

        mainProcessCode.initRectangle();
        // The popup shows the trap-count rectangle with TRAP_TIME0; closing the popup swaps it for
        // the normal type.
        mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME0, 0);

        setStatus();

        ((ParticleSystem)(objectSuccessBase.transform.Find("popupShow/anim/base/effect_for_ronpa").GetComponent(typeof(ParticleSystem)))).Play();

        // Loads only when no interstitial is marked loaded; ResourceCode sets the flag after its
        // first load, and showing one in process clears it.
        if (!MainProcessCode.interstitial_load)
        {
            if (DataCode.USE_INTERSTITIAL_IRON_SOURCE == 0)
            {
                GameObject.Find("AdMobInterstitialCode").SendMessage("DestroyInterstitial");
                GameObject.Find("AdMobInterstitialCode").SendMessage("LoadInterstitial");
                MainProcessCode.interstitial_load = true;
            }
            else
            {
                GameObject.Find("IronSourceCode").SendMessage("interstitial_load");
                MainProcessCode.interstitial_load = true;
            }
        }

    }
    #endregion

    #region setStatus
    /// <summary>
    /// Looks up the answer message by absolute stage index, stage_selected + first_index.
    /// </summary>
    public virtual void setStatus()
    {

        ((Text)(objectSuccessBase.transform.Find("anim/base/Canvas/Scroll View/Viewport/Content/Text").GetComponent(typeof(Text)))).text = DataCode.getData_ANS_MES(MainProcessCode.stage_selected + MainProcessCode.first_index);
    }
    #endregion
        
    #region destroy
    public virtual void destroy()
    {
        if (objectSuccessBase != null)
        {
            UnityEngine.Object.Destroy(objectSuccessBase);
            objectSuccessBase = null;
            UnityEngine.Resources.UnloadAsset(objectSuccessBase);
        }
    }
    #endregion

    #region process
    public virtual void process()
    {
        int j;

        if (popupShow)
        {
            if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_BACK) || mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CLOSE))
            {
                SoundCode.playSE(SoundCode.SE_SELECT, true);
                // firebaseClear receives the 1-based absolute stage number.
                mainProcessCode.firebaseClear(MainProcessCode.stage_selected + MainProcessCode.first_index + 1);
                popupShow = false;

                mainProcessCode.setAnimation(((Animation)(objectSuccessBase.transform.Find("popupShow/anim").GetComponent(typeof(Animation)))), "popup_moment_out");
                
                mainProcessCode.hideRectangle();
                mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 0);

                // Counts down once per closed popup; with INTERSTITIAL_COUNT0 at 3, the third
                // close shows an ad and resets the counter to 3. Clearing interstitial_load makes
                // the next init load a new ad.
                MainProcessCode.interstitial_counts[0] = MainProcessCode.interstitial_counts[0]-1;

                if (MainProcessCode.interstitial_counts[0] <= 0)
                {
                    MainProcessCode.interstitial_counts[0] = DataCode.INTERSTITIAL_COUNT0;

                    if (DataCode.USE_INTERSTITIAL_IRON_SOURCE == 0)
                    {
                        GameObject.Find("AdMobInterstitialCode").SendMessage("ShowInterstitial");
                        MainProcessCode.interstitial_load = false;
                    }
                    else
                    {
                        GameObject.Find("IronSourceCode").SendMessage("interstitial_show");
                        MainProcessCode.interstitial_load = false;
                    }

                }

                // Marks this stage cleared, then opens the next one only if it is still locked, so
                // an open or cleared stage keeps its state and nothing changes after the last
                // stage.
                j = MainProcessCode.stage_selected + MainProcessCode.first_index;

                MainProcessCode.data_clear[j] = DataCode.STAGE_CLEAR;

                RakutenReward.GetInstance().LogAction("YOUR_RAKUTEN_ACTION_CODE");

                j++;
                if (j >= DataCode.STAGE_MAX)
                {
                    
                }
                else if (MainProcessCode.data_clear[j] == DataCode.STAGE_LOCK)
                    MainProcessCode.data_clear[j] = DataCode.STAGE_OPEN;

                // Saves after the clear and unlock are written.
                mainProcessCode.checkAndSendRetention();
                mainProcessCode.saveData();
            }
        }
        else
        {

            if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_HOME))
            {
                SoundCode.playSE(SoundCode.SE_SELECT, true);
                mainProcessCode.hideRectangle();
                mainProcessCode.setChangeState(MainProcessCode.STATE_MENU, 0);
            }

            if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHARE))
            {
                SoundCode.playSE(SoundCode.SE_SELECT, true);
                mainProcessCode.shareCall(2, MainProcessCode.stage_selected, DataCode.getData_QUEST_IMG_ID(MainProcessCode.stage_selected + MainProcessCode.first_index));
            }

            if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_NEXT))
            {
                SoundCode.playSE(SoundCode.SE_SELECT, true);
                // Moves to the next stage, and at end_index moves to stage 0 of the next group,
                // wrapping from group 2 to 0. For example, first_index 10, end_index 20 and
                // stage_selected 9 give 10 + 10 = 20, so the group advances; setGroupData runs
                // before the absolute index is used below.
                MainProcessCode.stage_selected = MainProcessCode.stage_selected + 1;
                if ((MainProcessCode.stage_selected + MainProcessCode.first_index) >= MainProcessCode.end_index)
                {
                    MainProcessCode.group_selected = MainProcessCode.group_selected + 1;
                    if (MainProcessCode.group_selected >= 3)
                        MainProcessCode.group_selected = 0;

                    MainProcessCode.stage_selected = 0;
                    mainProcessCode.setGroupData(MainProcessCode.group_selected);
                }

                mainProcessCode.hideRectangle();

                // Passes the 1-based absolute stage number.
                mainProcessCode.firebasePlayStage(MainProcessCode.stage_selected + MainProcessCode.first_index + 1);

                mainProcessCode.setChangeState(MainProcessCode.STATE_PLAY, 0);
            }
        }
    }
    #endregion

    #region Main
    public virtual void Main()
    {

    }
    #endregion

}
