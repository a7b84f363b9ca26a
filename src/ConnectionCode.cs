/*
 * Downloads a JSON configuration document, waiting up to 20 seconds, and copies its values into
 * static fields of DataCode. The outcome is reported through the static connection_status codes. A
 * caller starts connectionDataTable as a coroutine, then polls connection_status (START, then
 * SUCCESS or ERROR) and connectionProgress. startWWWTimeout does the per-frame waiting and feeds
 * connection_progress. The "data_qa" part of the response is kept so that setQA can later copy one
 * entry's texts into DataCode. All status, progress and kept data are static, so every instance of
 * the component shares them.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class ConnectionCode : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public const string API_DATA_TABLE = "https://config.example/app_master/momletter_best2.json";
    [System.NonSerialized]
    public static MainProcessCode mainProcessCode;
    [System.NonSerialized]
    public const int CONNECTION_NULL = 0;
    [System.NonSerialized]
    public const int CONNECTION_START = 1000;
    [System.NonSerialized]
    public const int CONNECTION_SUCCESS = 2000;
    [System.NonSerialized]
    public const int CONNECTION_ERROR = 3000;
    [System.NonSerialized]
    public static int connection_status = CONNECTION_NULL;
    [System.NonSerialized]
    public static float connection_progress;
    [System.NonSerialized]
    public static string[] urls;
    [System.NonSerialized]
    public static System.Collections.Generic.Dictionary<string, object> keep_dict_qa;
    
    public virtual void Start()
    {
        // The lookup needs a GameObject at the path "System/MainProcessCode"; if none exists, Find
        // returns null and GetComponent throws. The field is static, so the last instance to run
        // Start sets it for all.
        mainProcessCode = ((MainProcessCode)(UnityEngine.GameObject.Find("System/MainProcessCode").GetComponent<MainProcessCode>()));
    }
    
    public virtual System.Collections.IEnumerator connectionDataTable()
    {
        int index = 0;
        string val = string.Empty;
        string head = string.Empty;
        connection_status = CONNECTION_START;
        string url = URLAddTimeStump.urlAddTimeStump(API_DATA_TABLE);
        UnityEngine.WWW www = new UnityEngine.WWW(url);
        // Control returns here when the request finishes, when 20 seconds of Time.time pass, or
        // one frame after either. A timeout does not cancel the request.
        yield return this.StartCoroutine(this.startWWWTimeout(www, 20.0F));
        try
        {
            // A transport error is turned into an exception so it takes the same ERROR path as a
            // parse failure.
            if (!string.IsNullOrEmpty(www.error))
            {
                throw new System.Exception();
            }
            UnityEngine.Debug.Log("a" + www.text);
            System.Collections.Generic.Dictionary<string, object> dict = MiniJSON_Old.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
            System.Collections.Generic.Dictionary<string, object> dict_data = dict["data"] as System.Collections.Generic.Dictionary<string, object>;
            // The flat DATA_TABLE holds one row per stage, with columns 0 to 23. For example,
            // "WORD" of "element2" goes to slot 2 * DATA_TABLE_ROW + 9, so DATA_TABLE_ROW must be
            // at least 24 for rows not to overlap. Every key from "element0" to
            // "element(STAGE_MAX-1)" must be present. A missing key throws, and a missing field
            // throws, so the status becomes ERROR.
            for (index = 0; index < DataCode.STAGE_MAX; index++)
            {
                System.Collections.Generic.Dictionary<string, object> dict_data_element = dict_data["element" + index] as System.Collections.Generic.Dictionary<string, object>;
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 0] = ((string)(dict_data_element["STAGE_ID"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 1] = ((string)(dict_data_element["STAGE_NAME"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 2] = ((string)(dict_data_element["GROUP"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 3] = ((string)(dict_data_element["QUEST_IMG_ID"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 4] = ((string)(dict_data_element["QUEST_MES"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 5] = ((string)(dict_data_element["ANS_MES"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 6] = ((string)(dict_data_element["HINT_MES"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 7] = ((string)(dict_data_element["HINT_MES_2"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 8] = ((string)(dict_data_element["ANS_IMG_ID"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 9] = ((string)(dict_data_element["WORD"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 10] = ((string)(dict_data_element["W0"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 11] = ((string)(dict_data_element["W1"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 12] = ((string)(dict_data_element["W2"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 13] = ((string)(dict_data_element["W3"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 14] = ((string)(dict_data_element["W4"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 15] = ((string)(dict_data_element["W5"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 16] = ((string)(dict_data_element["W6"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 17] = ((string)(dict_data_element["W7"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 18] = ((string)(dict_data_element["W8"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 19] = ((string)(dict_data_element["W9"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 20] = ((string)(dict_data_element["W10"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 21] = ((string)(dict_data_element["W11"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 22] = ((string)(dict_data_element["W12"]));
                DataCode.DATA_TABLE[index * DataCode.DATA_TABLE_ROW + 23] = ((string)(dict_data_element["W13"]));
            }
            System.Collections.Generic.Dictionary<string, object> dict_data_qa = dict["data_qa"] as System.Collections.Generic.Dictionary<string, object>;
            // The reference is stored as is. setQA reads entries from it later, one at a time, on
            // demand.
            keep_dict_qa = dict_data_qa;
            DataCode.IOS_REVIEW_URL = ((string)(dict["ios_review_url"]));
            DataCode.ANDROID_REVIEW_URL = ((string)(dict["android_review_url"]));
            // Each numeric setting arrives as a JSON string that is cast to string and then
            // parsed. A value that is absent or not a string throws into the catch below. Fields
            // assigned before the failing key keep their new values even though the status becomes
            // ERROR.
            val = ((string)(dict["trap_count0"]));
            DataCode.TRAP_COUNT0 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["trap_count1"]));
            DataCode.TRAP_COUNT1 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["trap_count2"]));
            DataCode.TRAP_COUNT2 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["trap_count3"]));
            DataCode.TRAP_COUNT3 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["trap_count4"]));
            DataCode.TRAP_COUNT4 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["trap_time0"]));
            DataCode.TRAP_TIME0 = UnityScript.Lang.UnityBuiltins.parseFloat(val);
            val = ((string)(dict["trap_time1"]));
            DataCode.TRAP_TIME1 = UnityScript.Lang.UnityBuiltins.parseFloat(val);
            val = ((string)(dict["trap_time2"]));
            DataCode.TRAP_TIME2 = UnityScript.Lang.UnityBuiltins.parseFloat(val);
            val = ((string)(dict["trap_time3"]));
            DataCode.TRAP_TIME3 = UnityScript.Lang.UnityBuiltins.parseFloat(val);
            val = ((string)(dict["trap_time4"]));
            DataCode.TRAP_TIME4 = UnityScript.Lang.UnityBuiltins.parseFloat(val);
            val = ((string)(dict["interstitial_count0"]));
            DataCode.INTERSTITIAL_COUNT0 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["interstitial_count1"]));
            DataCode.INTERSTITIAL_COUNT1 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["interstitial_count2"]));
            DataCode.INTERSTITIAL_COUNT2 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["interstitial_count3"]));
            DataCode.INTERSTITIAL_COUNT3 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["interstitial_count4"]));
            DataCode.INTERSTITIAL_COUNT4 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["dialog_review_shows"]));
            // The value must hold at least ten comma-separated numbers; extra parts are ignored
            // and fewer throw. For example, "2,4,6,8,10,12,14,16,18,20" fills
            // DIALOG_REVIEW_SHOWS[0] with 2 through DIALOG_REVIEW_SHOWS[9] with 20.
            string[] split_str = val.Split(',');
            for (index = 0; index < 10; index++)
            {
                DataCode.DIALOG_REVIEW_SHOWS[index] = UnityScript.Lang.UnityBuiltins.parseInt(split_str[index]);
            }
            DataCode.LOCAL_PUSH_SHORT = ((string)(dict["local_push_short"]));
            DataCode.LOCAL_PUSH_LONG = ((string)(dict["local_push_long"]));
            DataCode.TWITTER_MESSAGE0 = ((string)(dict["twitter_message0"]));
            DataCode.TWITTER_MESSAGE1 = ((string)(dict["twitter_message1"]));
            DataCode.TWITTER_MESSAGE2 = ((string)(dict["twitter_message2"]));
            DataCode.TWITTER_MESSAGE3 = ((string)(dict["twitter_message3"]));
            DataCode.TWITTER_MESSAGE4 = ((string)(dict["twitter_message4"]));
            DataCode.DIALOG_REVIEW_AUTO = ((string)(dict["dialog_review_auto"]));
            val = ((string)(dict["qa_use_max"]));
            DataCode.QA_USE_MAX = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict["ignore_timer"]));
            DataCode.IGNORE_TIMER = UnityScript.Lang.UnityBuiltins.parseFloat(val);
            val = ((string)(dict["review_hint_count"]));
            DataCode.REVIEW_HINT_COUNT = UnityScript.Lang.UnityBuiltins.parseInt(val);
            DataCode.DIALOG_REVIEW_HINT = ((string)(dict["dialog_review_hint"]));
            DataCode.LINE_APP_NAME = ((string)(dict["line_app_name"]));
            DataCode.LINE_KEYWARD = ((string)(dict["line_keyward"]));
            val = ((string)(dict["use_rectangle2"]));
            DataCode.USE_RECTANGLE2 = UnityScript.Lang.UnityBuiltins.parseInt(val);
            // The following keys carry a platform prefix. Only the "Android_" variants are read,
            // so the key for the first setting is "Android_off_trap".
            head = "Android_";
            val = ((string)(dict[head + "off_trap"]));
            DataCode.OFF_TRAP = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict[head + "use_line"]));
            DataCode.USE_LINE = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict[head + "use_rakuten"]));
            DataCode.USE_RAKUTEN = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict[head + "normal_rectangle_percent"]));
            // The two percent settings are kept as raw strings and are not parsed here.
            DataCode.NORMAL_RECTANGLE_PERCENT = val;
            val = ((string)(dict[head + "trap_rectangle_percent"]));
            DataCode.TRAP_RECTANGLE_PERCENT = val;
            val = ((string)(dict[head + "use_banner_iron_source"]));
            DataCode.USE_BANNER_IRON_SOURCE = UnityScript.Lang.UnityBuiltins.parseInt(val);
            val = ((string)(dict[head + "use_interstitial_iron_source"]));
            DataCode.USE_INTERSTITIAL_IRON_SOURCE = UnityScript.Lang.UnityBuiltins.parseInt(val);
            // SUCCESS is set only after every field above has been assigned without an exception.
            connection_status = CONNECTION_SUCCESS;
        }
        catch (System.Exception)
        {
            connection_status = CONNECTION_ERROR;
        }
        // This block runs after both the success path and the error path, releasing the request
        // and forcing a collection before the coroutine ends.
        if (!RuntimeServices.EqualityOperator(www, null))
        {
            www.Dispose();
            www = null;
            System.GC.Collect();
        }
    }
    
    public virtual System.Collections.IEnumerator startWWWTimeout(UnityEngine.WWW www, float timeout)
    {
        // Time.time is scaled game time, so a changed Time.timeScale stretches or shortens the
        // 20-second limit passed in by connectionDataTable.
        float requestTime = UnityEngine.Time.time;
        // If the request is already done on entry, the loop is skipped and only the final
        // one-frame yield runs.
        while (!www.isDone)
        {
            // Progress is only copied while the request is unfinished. Once isDone turns true the
            // loop exits first, so connection_progress keeps the last value polled before
            // completion, not necessarily 1.
            connection_progress = www.progress;
            // A reported progress of about 0.5 is published as 0 instead.
            if (UnityEngine.Mathf.Approximately(connection_progress, 0.5F))
            {
                connection_progress = 0;
            }
            if (www.isDone)
            {
                UnityEngine.Debug.Log("www isDone");
                break;
            }
            else
            {
                // On timeout the loop stops waiting, but the request object is still live and
                // unfinished when the caller goes on to read it.
                if ((UnityEngine.Time.time - requestTime) >= timeout)
                {
                    UnityEngine.Debug.Log("www Timeout");
                    break;
                }
            }
            yield return null;
        }
        // This adds one more frame before the caller resumes, whichever way the loop ended.
        yield return null;
    }
    
    public virtual void connectionNull()
    {
        // This returns the shared status to idle. Nothing else in this class clears SUCCESS or
        // ERROR except starting a new download.
        connection_status = CONNECTION_NULL;
    }
    
    public virtual float connectionProgress()
    {
        // This returns the shared value written by startWWWTimeout, or 0 after
        // resetConnectionProgress.
        return connection_progress;
    }
    
    public virtual void resetConnectionProgress()
    {
        connection_progress = 0;
    }
    
    /// <summary>
    /// Needs a finished download; before one keep_dict_qa is null, and an index with no "element"
    /// entry makes dict_qa_element null, and either throws here.
    /// </summary>
    public static void setQA(int index)
    {
        // The index selects the key by name; for example, setQA(3) reads "element3". A value under
        // that key that is not an object also yields null through the "as" cast.
        System.Collections.Generic.Dictionary<string, object> dict_qa_element = keep_dict_qa["element" + index] as System.Collections.Generic.Dictionary<string, object>;
        // The three texts overwrite the previous entry's texts, and clearQA blanks them again.
        DataCode.DATA_QA_MES = ((string)(dict_qa_element["MES"]));
        DataCode.DATA_QA_YES = ((string)(dict_qa_element["YES"]));
        DataCode.DATA_QA_NO = ((string)(dict_qa_element["NO"]));
    }
    
    public static void clearQA()
    {
        DataCode.DATA_QA_MES = string.Empty;
        DataCode.DATA_QA_YES = string.Empty;
        DataCode.DATA_QA_NO = string.Empty;
    }
    
    public virtual void Main()
    {
    }
}
