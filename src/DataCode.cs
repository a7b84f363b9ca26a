/*
 * Holds game-wide settings and a flat table of per-stage text data as static state, and offers
 * getters that each read one column of one stage's row from that table. The table is one array of
 * STAGE_MAX * DATA_TABLE_ROW (200 * 24 = 4800) strings stored row after row. A getter takes a
 * stage index, multiplies it by 24, and adds its own fixed column offset. Columns that hold
 * numbers are parsed to int on every read. Start overwrites every cell with an empty string, so
 * any row written before the component starts is lost.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class DataCode : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    public const int STAGE_MAX = 200;
    [NonSerialized]
    public const int DATA_TABLE_ROW = 24;
    [NonSerialized]
    public const int STAGE_LOCK = 0;
    [NonSerialized]
    public const int STAGE_OPEN = 1;
    [NonSerialized]
    public const int STAGE_CLEAR = 2;
    [NonSerialized]
    public static string IOS_REVIEW_URL = "http://www.yahoo.ne.jp";
    [NonSerialized]
    public static string ANDROID_REVIEW_URL = "http://www.goo.ne.jp";
    [NonSerialized]
    public static float IGNORE_TIMER;
    [NonSerialized]
    public static int REVIEW_HINT_COUNT;
    [NonSerialized]
    public static int OFF_TRAP;
    [NonSerialized]
    public static int USE_RECTANGLE2;
    [NonSerialized]
    public static int USE_LINE;
    [NonSerialized]
    public static int USE_RAKUTEN;
    [NonSerialized]
    public static int USE_BANNER_IRON_SOURCE;
    [NonSerialized]
    public static int USE_INTERSTITIAL_IRON_SOURCE;
    [NonSerialized]
    public static int TRAP_COUNT0 = 2;
    [NonSerialized]
    public static int TRAP_COUNT1 = 2;
    [NonSerialized]
    public static int TRAP_COUNT2 = 2;
    [NonSerialized]
    public static int TRAP_COUNT3 = 2;
    [NonSerialized]
    public static int TRAP_COUNT4 = 2;
    [NonSerialized]
    public static float TRAP_TIME0 = 0.5f;
    [NonSerialized]
    public static float TRAP_TIME1 = 0.5f;
    [NonSerialized]
    public static float TRAP_TIME2 = 0.5f;
    [NonSerialized]
    public static float TRAP_TIME3 = 0.5f;
    [NonSerialized]
    public static float TRAP_TIME4 = 0.5f;
    [NonSerialized]
    public static int INTERSTITIAL_COUNT0 = 3;
    [NonSerialized]
    public static int INTERSTITIAL_COUNT1 = 3;
    [NonSerialized]
    public static int INTERSTITIAL_COUNT2 = 3;
    [NonSerialized]
    public static int INTERSTITIAL_COUNT3 = 3;
    [NonSerialized]
    public static int INTERSTITIAL_COUNT4 = 3;
    [NonSerialized]
    public static int[] DIALOG_REVIEW_SHOWS = new int[10];
    [NonSerialized]
    public static string LOCAL_PUSH_SHORT = "母の謎全部解けた？";
    [NonSerialized]
    public static string LOCAL_PUSH_LONG = "母の謎全部解けた？";
    [NonSerialized]
    public static string TWITTER_MESSAGE0 = "やったね！.1";
    [NonSerialized]
    public static string TWITTER_MESSAGE1 = "やったね！.2";
    [NonSerialized]
    public static string TWITTER_MESSAGE2 = "やったね！.3";
    [NonSerialized]
    public static string TWITTER_MESSAGE3 = "やったね！.4";
    [NonSerialized]
    public static string TWITTER_MESSAGE4 = "やったね！.5";
    [NonSerialized]
    public static string DIALOG_REVIEW_AUTO = string.Empty;
    [NonSerialized]
    public static int QA_USE_MAX = 6;
    [NonSerialized]
    public static int IGNORE_COUNT = 5;
    [NonSerialized]
    public static string DIALOG_REVIEW_HINT = string.Empty;
    [NonSerialized]
    public static string LINE_APP_NAME = string.Empty;
    [NonSerialized]
    public static string LINE_KEYWARD = string.Empty;
    [NonSerialized]
    public static string NORMAL_RECTANGLE_PERCENT = string.Empty;
    [NonSerialized]
    public static string TRAP_RECTANGLE_PERCENT = string.Empty;
    [NonSerialized]
    public static string[] DATA_TABLE = new string[STAGE_MAX * DATA_TABLE_ROW];
    [NonSerialized]
    public static string[] CHANGE_IMAGE_NAME_TO_ID = new string[STAGE_MAX];
    [NonSerialized]
    public static string DATA_QA_MES = string.Empty;
    [NonSerialized]
    public static string DATA_QA_YES = string.Empty;
    [NonSerialized]
    public static string DATA_QA_NO = string.Empty;

    /// <summary>
    /// Column 0, parsed with UnityBuiltins.parseInt. Any index below 0 or above 199 throws
    /// IndexOutOfRangeException, because the last cell is 199 * 24 + 23 = 4799.
    /// </summary>
    public static int getData_STAGE_ID(int index)
    {
        return UnityBuiltins.parseInt(DATA_TABLE[index * DATA_TABLE_ROW + 0]);
    }

    public static string getData_STAGE_NAME(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 1];
    }

    public static int getData_GROUP(int index)
    {
        return UnityBuiltins.parseInt(DATA_TABLE[index * DATA_TABLE_ROW + 2]);
    }

    /// <summary>
    /// The question image id comes back as the raw string, while the answer image id in column 8 is
    /// parsed to an int.
    /// </summary>
    public static string getData_QUEST_IMG_ID(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 3];
    }

    public static string getData_QUEST_MES(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 4];
    }

    public static string getData_ANS_MES(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 5];
    }

    public static string getData_HINT_MES(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 6];
    }

    public static string getData_HINT_MES_2(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 7];
    }

    /// <summary>
    /// Parsed on each call, so repeated reads of the same stage parse the text again.
    /// </summary>
    public static int getData_ANS_IMG_ID(int index)
    {
        return UnityBuiltins.parseInt(DATA_TABLE[index * DATA_TABLE_ROW + 8]);
    }

    public static string getData_WORD(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 9];
    }

    /// <summary>
    /// W0 through W13 fill columns 10 to 23, so Wn sits at column 10 + n; stage 2's W0 is cell 58.
    /// </summary>
    public static string getData_W0(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 10];
    }

    public static string getData_W1(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 11];
    }

    public static string getData_W2(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 12];
    }

    public static string getData_W3(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 13];
    }

    public static string getData_W4(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 14];
    }

    public static string getData_W5(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 15];
    }

    public static string getData_W6(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 16];
    }

    public static string getData_W7(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 17];
    }

    public static string getData_W8(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 18];
    }

    public static string getData_W9(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 19];
    }

    public static string getData_W10(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 20];
    }

    public static string getData_W11(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 21];
    }

    public static string getData_W12(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 22];
    }

    /// <summary>
    /// Reads the last column of a row. Adding a column means raising DATA_TABLE_ROW, which resizes
    /// the table and moves the start of every row.
    /// </summary>
    public static string getData_W13(int index)
    {
        return DATA_TABLE[index * DATA_TABLE_ROW + 23];
    }

    /// <summary>
    /// Runs when the component starts. It resets the whole shared table, not only one stage's row.
    /// </summary>
    public virtual void Start()
    {
        // Walks all 4800 cells and puts an empty string in place of null, so the string getters
        // return empty text rather than null for rows that have not been filled.
        var i = 0;
        for (; i < DATA_TABLE.Length; )
        {
            DATA_TABLE[i] = string.Empty;
            i++;
        }
    }

    public virtual void Main()
    {
    }
}
