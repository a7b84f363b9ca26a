/*
 * Runs the series screen, which shows cleared-stage totals overall and for each of three groups
 * and turns button codes into a group or stage choice. init resets the fields, spawns the prefab
 * and fills the labels through setStatus. process then reacts each frame to the back button and to
 * the code from checkUIButtonInput. Group and stage choices are written to MainProcessCode's
 * static fields before the state change that reads them.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class SiriesCode : MonoBehaviour
{
    public static MainProcessCode mainProcessCode;

    public GameObject prefabSiriesBase;

    public static GameObject objectSiriesBase;
    /// <summary>
    /// counter_end[g] holds the first stage index of group g, filled in by setStatus.
    /// </summary>
    public static int[] counter_end = new int[3];

    public static int counter;
    public static float counter_timer;
    public static int counter_end_index;

    #region Start
    public virtual void Start()
    {
        mainProcessCode = ((MainProcessCode)(GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode))));
    }
    #endregion

    #region init
    public virtual void init()
    {
        int i;

        mainProcessCode.destroyAll();

        MainProcessCode.main_state = MainProcessCode.STATE_SIRIES;
        MainProcessCode.sub_state = 0;
        MainProcessCode.wait_timer = 0;
        
        objectSiriesBase = UnityEngine.Object.Instantiate(prefabSiriesBase) as GameObject;
        counter = 0;
        counter_timer = 0.2f;
        counter_end_index = 0;
        
        for (i = 0; i < 3; i++)
            counter_end[i] = 0;
        
        setStatus();
    }
    #endregion

    #region setStatus
    public virtual void setStatus()
    {
        int i;
        int counter_lite ;
        int counter_allclear ;
        int s ;

        counter_lite = 0;

        // The loop expects stages to be ordered by ascending group: it records the first index
        // whose group equals the next expected group, so the groups {0,0,1,1,1,2} give counter_end
        // {0,2,5}.
        for (i = 0; i < DataCode.STAGE_MAX; i++)
            if (counter_lite == DataCode.getData_GROUP(i))
            {
                counter_end[counter_lite] = i;

                counter_lite++;
            }

        // counter_lite is reused to count cleared stages across all groups for the total label,
        // for example "7/30".
        counter_lite = 0;
        for (i = 0; i < DataCode.STAGE_MAX; i++)
            if (MainProcessCode.data_clear[i] == DataCode.STAGE_CLEAR)
                counter_lite++;

        ((TextMesh)(objectSiriesBase.transform.FindChild("anim/base/number_bg/text").GetComponent(typeof(TextMesh)))).text = counter_lite + "/" + DataCode.STAGE_MAX;

        // For each group s, counts its stages and how many of them are cleared, then writes
        // "cleared/total" to the Pack{s} label.
        for (s = 0; s < 3; s++)
        {
	        counter_lite = 0;
            counter_allclear = 0;
	        for(i=0;i<DataCode.STAGE_MAX;i++)
		        if(s == DataCode.getData_GROUP(i))
		        {
			        counter_lite++;

			        if(MainProcessCode.data_clear[i] == DataCode.STAGE_CLEAR)
				        counter_allclear++;
		        }
	        ((Text)(objectSiriesBase.transform.FindChild("anim/base/anim/base/Canvas/Scroll View/Viewport/Content/Pack" + s + "/Text").GetComponent(typeof(Text)))).text = counter_allclear + "/" + counter_lite;
        }
    }
    #endregion
        
    #region destroy
    public virtual void destroy()
    {
        UnityEngine.Object.Destroy(objectSiriesBase);
        objectSiriesBase = null;
        UnityEngine.Resources.UnloadAsset(objectSiriesBase);

    }
    #endregion

    #region process
    public virtual void process()
    {
        int i;

        #region 共通
        if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_BACK))
        {
            SoundCode.playSE(SoundCode.SE_SELECT, true);
            mainProcessCode.setChangeState(MainProcessCode.STATE_INTRO, 0);
            // When MaioInitializer reports that an ad can be shown, it plays one on the way out;
            // the change to intro has already been requested.
            if (((MaioInitializer)(GameObject.Find("MaioInitializer").GetComponent(typeof(MaioInitializer)))).CheckCanShow() == true)
            {
                MainProcessCode.maio_movie_play = true;
                MainProcessCode.use_open_rakuten_timer = false;
                ((MaioInitializer)(GameObject.Find("MaioInitializer").GetComponent(typeof(MaioInitializer)))).ShowAd();
            }
         }
        #endregion

        // Returns -1 when no UI button fired.
        i = mainProcessCode.checkUIButtonInput();

        if (-1 != i)
        {
            SoundCode.playSE(SoundCode.SE_SELECT, true);

            // Exact values 1000, 2000 and 3000 open the menu for group 0, 1 or 2. Any other code
            // picks a stage: the thousands give the group and the remainder is a 1-based stage
            // number, so 2005 gives group 1 and stage_selected 4. A code below 1000 leaves both
            // fields unchanged and still starts play.
            if (i == 1000)
            {
                MainProcessCode.group_selected = 0;
                mainProcessCode.setChangeState(MainProcessCode.STATE_MENU, 1);
            }
            else if (i == 2000)
            {
                MainProcessCode.group_selected = 1;
                mainProcessCode.setChangeState(MainProcessCode.STATE_MENU, 1);
            }
            else if (i == 3000)
            {
                MainProcessCode.group_selected = 2;
                mainProcessCode.setChangeState(MainProcessCode.STATE_MENU, 1);
            }
            else
            {
                if (i >= 3000)
                {
                    MainProcessCode.group_selected = 2;
                    MainProcessCode.stage_selected = (i - 3000 - 1);
                }
                else if (i >= 2000)
                {
                    MainProcessCode.group_selected = 1;
                    MainProcessCode.stage_selected = (i - 2000 - 1);
                }
                else if (i >= 1000)
                {
                    MainProcessCode.group_selected = 0;
                    MainProcessCode.stage_selected = (i - 1000 - 1);
                }
                Debug.Log("-----group:" + MainProcessCode.group_selected);
                Debug.Log("-----stage:" + MainProcessCode.stage_selected);

                // firebasePlayStage receives the 1-based stage number before play starts.
                mainProcessCode.firebasePlayStage(MainProcessCode.stage_selected + 1);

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
