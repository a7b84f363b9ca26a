/*
 * Turns touch or left-mouse input into status codes in shared static arrays that other scripts
 * read each frame. Update picks the touch or mouse path from input_type and records screen and
 * world positions for press, drag and release. It uses 2D physics to find the object under the
 * pointer. A pressed object is scaled to SCALE_ZOOM and kept in hitObject2D; a release over an
 * object runs checkInputUp, which compares names and writes a button code into input_status, and
 * the object is then scaled to SCALE_OFF and dropped. Readers reset input_status with clearInput,
 * and setMode switches multi-touch on or off.
 */
using UnityEngine;

[System.Serializable]
public class InputCode : MonoBehaviour
{
    /// <summary>
    /// World-space point of the latest press, drag or release, converted from screen coordinates by
    /// the camera; each phase overwrites it.
    /// </summary>
    Vector2 tapPoint2D;
    /// <summary>
    /// Collider overlapping tapPoint2D; the code only tests whether one exists before raycasting.
    /// </summary>
    Collider2D collition2D;
    /// <summary>
    /// Latest raycast result. checkInputUp reads its collider name, so Update must set it in the
    /// same release step before that call.
    /// </summary>
    RaycastHit2D hit2D;
    /// <summary>
    /// Object grabbed on press, or null. This one field carries the pressed state across frames for
    /// both pointer slots, so only one object can be held at a time.
    /// </summary>
    GameObject hitObject2D;
    int first;
    int last;

    // 設定情報
    Camera Camera;

    // 外部から読み込む情報
    [System.NonSerialized]
    public static GameObject selectedGameObject;
    /// <summary>
    /// Values for mode: setMode turns multi-touch off for MODE_SINGLE and on for MODE_DOUBLE.
    /// </summary>
    [System.NonSerialized]
    public const int MODE_SINGLE = 0;
    [System.NonSerialized]
    public const int MODE_DOUBLE = 1000;
    /// <summary>
    /// Phase codes written into input_status. INPUT_NULL is 0, the value clearInput writes. All
    /// four are far below the 10000000 floor of the button codes, so a reader can tell a phase from
    /// a button by size alone.
    /// </summary>
    [System.NonSerialized]
    public const int INPUT_NULL = 0;
    [System.NonSerialized]
    public const int INPUT_DOWN = 1000;
    [System.NonSerialized]
    public const int INPUT_DOWNING = 2000;
    [System.NonSerialized]
    public const int INPUT_UP = 3000;
    /// <summary>
    /// Absolute scales written to a button's localScale, not multipliers: 0.95 while pressed and
    /// 0.88 once released or left.
    /// </summary>
    [System.NonSerialized]
    public const float SCALE_ZOOM = 0.95f;
    [System.NonSerialized]
    public const float SCALE_OFF = 0.88f;
    /// <summary>
    /// General button codes from 20000000 upward. checkInputUp writes one into input_status when
    /// the press and the release both land on objects whose name equals the constant's name
    /// exactly.
    /// </summary>
    [System.NonSerialized]
    public const int INPUT_BUTTON_REVIEW = 20000000;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SOUND_ON = 20000001;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SOUND_OFF = 20000002;
    [System.NonSerialized]
    public const int INPUT_BUTTON_START = 20000003;
    [System.NonSerialized]
    public const int INPUT_BUTTON_BACK = 20000004;
    [System.NonSerialized]
    public const int INPUT_BUTTON_CLOSE = 20000005;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SHARE = 20000006;
    [System.NonSerialized]
    public const int INPUT_BUTTON_CONFIG = 20000007;
    [System.NonSerialized]
    public const int INPUT_BUTTON_MESSAGE = 20000008;
    [System.NonSerialized]
    public const int INPUT_BUTTON_FORWARD = 20000009;
    [System.NonSerialized]
    public const int INPUT_BUTTON_RETRY = 20000010;
    [System.NonSerialized]
    public const int INPUT_BUTTON_LIST = 20000011;
    [System.NonSerialized]
    public const int INPUT_BUTTON_ANSWER = 20000012;
    [System.NonSerialized]
    public const int INPUT_BUTTON_NEXT = 20000013;
    [System.NonSerialized]
    public const int INPUT_BUTTON_HINT1 = 20000014;
    [System.NonSerialized]
    public const int INPUT_BUTTON_YES = 20000015;
    [System.NonSerialized]
    public const int INPUT_BUTTON_NO = 20000016;
    [System.NonSerialized]
    public const int INPUT_BUTTON_HOME = 20000017;
    [System.NonSerialized]
    public const int INPUT_BUTTON_HINT2 = 20000018;
    [System.NonSerialized]
    public const int INPUT_BUTTON_AD_CLOSE = 20000019;
    [System.NonSerialized]
    public const int INPUT_BUTTON_END = 20000020;
    [System.NonSerialized]
    public const int INPUT_BUTTON_YES1 = 20000021;
    [System.NonSerialized]
    public const int INPUT_BUTTON_NO1 = 20000022;
    [System.NonSerialized]
    public const int INPUT_BUTTON_RAKUTEN = 20000023;
    [System.NonSerialized]
    public const int INPUT_BUTTON_LINE_CLOSE = 20000024;
    [System.NonSerialized]
    public const int INPUT_BUTTON_LINE_COMPLETE = 20000025;
    [System.NonSerialized]
    public const int INPUT_BUTTON_LINE_LINK = 20000026;
    [System.NonSerialized]
    public const int INPUT_BUTTON_LINE_KEYGET = 20000027;
    [System.NonSerialized]
    public const int INPUT_BUTTON_LINE_COPY = 20000028;
    /// <summary>
    /// Codes 10000000 plus n for the SHOW_WORD objects numbered 0 to 6.
    /// </summary>
    [System.NonSerialized]
    public const int INPUT_BUTTON_SHOW_WORD0 = 10000000;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SHOW_WORD1 = 10000001;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SHOW_WORD2 = 10000002;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SHOW_WORD3 = 10000003;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SHOW_WORD4 = 10000004;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SHOW_WORD5 = 10000005;
    [System.NonSerialized]
    public const int INPUT_BUTTON_SHOW_WORD6 = 10000006;
    /// <summary>
    /// Codes 30000000 plus n for INPUT_WORD0 to INPUT_WORD13; for example, INPUT_WORD7 is 30000007,
    /// and subtracting 30000000 gives back 7.
    /// </summary>
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD0 = 30000000;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD1 = 30000001;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD2 = 30000002;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD3 = 30000003;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD4 = 30000004;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD5 = 30000005;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD6 = 30000006;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD7 = 30000007;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD8 = 30000008;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD9 = 30000009;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD10 = 30000010;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD11 = 30000011;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD12 = 30000012;
    [System.NonSerialized]
    public const int INPUT_BUTTON_INPUT_WORD13 = 30000013;
    /// <summary>
    /// Codes 40000000 plus n for DEBUG0 to DEBUG4.
    /// </summary>
    [System.NonSerialized]
    public const int INPUT_BUTTON_DEBUG0 = 40000000;
    [System.NonSerialized]
    public const int INPUT_BUTTON_DEBUG1 = 40000001;
    [System.NonSerialized]
    public const int INPUT_BUTTON_DEBUG2 = 40000002;
    [System.NonSerialized]
    public const int INPUT_BUTTON_DEBUG3 = 40000003;
    [System.NonSerialized]
    public const int INPUT_BUTTON_DEBUG4 = 40000004;

    /// <summary>
    /// Per-pointer result, index 0 or 1, holding either a phase code or a button code. Update
    /// writes only index 0, because the touch count is capped at 1 and the mouse loop runs once.
    /// </summary>
    [System.NonSerialized]
    public static int[] input_status = new int[2];
    [System.NonSerialized]
    public static int[] input_down_status = new int[2];
    /// <summary>
    /// Holds the press time while a pointer is down; on release it is replaced by the hold duration
    /// in seconds.
    /// </summary>
    [System.NonSerialized]
    public static float[] input_time = new float[2];
    /// <summary>
    /// INPUT_BUTTON_FORWARD while the held press began on the object of that name; reset to 0 when
    /// the held object is let go.
    /// </summary>
    [System.NonSerialized]
    public static int[] input_rollover_status = new int[2];
    /// <summary>
    /// Screen positions in whole pixels, truncated by the int cast, so 123.8 becomes 123.
    /// </summary>
    [System.NonSerialized]
    public static int[] input_down_x = new int[2];
    [System.NonSerialized]
    public static int[] input_down_y = new int[2];
    [System.NonSerialized]
    public static int[] input_now_x = new int[2];
    [System.NonSerialized]
    public static int[] input_now_y = new int[2];
    [System.NonSerialized]
    public static int[] input_up_x = new int[2];
    [System.NonSerialized]
    public static int[] input_up_y = new int[2];
    /// <summary>
    /// The same positions in world units, taken from tapPoint2D.
    /// </summary>
    [System.NonSerialized]
    public static float[] input_world_down_x = new float[2];
    [System.NonSerialized]
    public static float[] input_world_down_y = new float[2];
    [System.NonSerialized]
    public static float[] input_world_now_x = new float[2];
    [System.NonSerialized]
    public static float[] input_world_now_y = new float[2];
    [System.NonSerialized]
    public static float[] input_world_up_x = new float[2];
    [System.NonSerialized]
    public static float[] input_world_up_y = new float[2];
    /// <summary>
    /// Last value passed to setMode. Update reads it to decide whether slot 1 is cleared.
    /// </summary>
    [System.NonSerialized]
    public static int mode;

    // 内部情報
    int input_type;

    /// <summary>
    /// Selects the touch path and finds the camera. It also calls setMode(MODE_SINGLE), so
    /// multi-touch is off before the first Update.
    /// </summary>
    void Start()
    {
        // 1 selects the touch branch of Update and 0 the mouse branch; only this line sets it.
        input_type = 1;
        Camera = GameObject.Find("System/Main Camera").GetComponent<Camera>();
        setMode(MODE_SINGLE);
    }

    /// <summary>
    /// Runs once per frame. Each branch walks press, drag and release, in that order, for the
    /// pointer in slot 0.
    /// </summary>
    void Update()
    {
        int i = 0;
        int count = 0;
        if (input_type == 1)
        {
            // With no touches the loop body never runs and nothing is written. The last status,
            // such as INPUT_UP or a button code, therefore stays until clearInput or the next
            // touch overwrites it.
            count = Input.touchCount;
            // Caps handling at one finger, so only index 0 is filled here even in MODE_DOUBLE.
            if (count > 1) count = 1;
            i = 0;
            for (; i < count; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    input_status[i] = INPUT_DOWN;
                    // Start time for the hold duration computed on release.
                    input_time[i] = Time.realtimeSinceStartup;
                    tapPoint2D = Camera.ScreenToWorldPoint(Input.GetTouch(i).position);
                    collition2D = Physics2D.OverlapPoint(tapPoint2D);
                    input_down_x[i] = (int)Input.GetTouch(i).position.x;
                    input_down_y[i] = (int)Input.GetTouch(i).position.y;
                    // Now-coordinates start equal to the down-coordinates, so a drag distance
                    // measured with checkInputDistance starts at zero.
                    input_now_x[i] = (int)Input.GetTouch(i).position.x;
                    input_now_y[i] = (int)Input.GetTouch(i).position.y;
                    input_world_down_x[i] = tapPoint2D.x;
                    input_world_down_y[i] = tapPoint2D.y;
                    input_world_now_x[i] = tapPoint2D.x;
                    input_world_now_y[i] = tapPoint2D.y;
                    if (collition2D)
                    {
                        // A downward ray from the tap point supplies hit2D, whose collider is
                        // treated as the pressed object.
                        hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
                        if (hit2D)
                        {
                            // Status was set to INPUT_DOWN a few lines earlier, so this runs on
                            // every hit. A press on an object is therefore reported as INPUT_NULL,
                            // and only a press on empty space stays INPUT_DOWN.
                            if (input_status[i] == INPUT_DOWN)
                            {
                                hit2D.collider.gameObject.transform.localScale = new Vector2(SCALE_ZOOM, SCALE_ZOOM);
                                hitObject2D = hit2D.collider.gameObject;
                                input_status[i] = INPUT_NULL;
                            }
                            // Marks a hold on the forward button, which other code can read
                            // through input_rollover_status while the finger stays down.
                            if("INPUT_BUTTON_FORWARD" == hit2D.collider.gameObject.name) {
                                input_rollover_status[i] = INPUT_BUTTON_FORWARD;
                            }
                        }
                    }
                }
                else if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    // Drags report INPUT_DOWNING unless the pointer is over an object other than
                    // the forward button, in which case the status drops back to INPUT_NULL.
                    input_status[i] = INPUT_DOWNING;
                    tapPoint2D = Camera.ScreenToWorldPoint(Input.GetTouch(i).position);
                    collition2D = Physics2D.OverlapPoint(tapPoint2D);
                    input_now_x[i] = (int)Input.GetTouch(i).position.x;
                    input_now_y[i] = (int)Input.GetTouch(i).position.y;
                    input_world_now_x[i] = tapPoint2D.x;
                    input_world_now_y[i] = tapPoint2D.y;
                    if (collition2D)
                    {
                        hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
                        if (hit2D)
                        {
                            // The forward button keeps INPUT_DOWNING; any other object under the
                            // finger clears the status.
                            if("INPUT_BUTTON_FORWARD" == hit2D.collider.gameObject.name) {
                            } else {
                                input_status[i] = INPUT_NULL;
                            }
                        }
                    }
                    else
                    {
                        // Leaving every collider cancels the press: the object shrinks back and is
                        // forgotten, so a later release fires no button. Moving onto a different
                        // collider does not drop hitObject2D.
                        if (hitObject2D != null)
                        {
                            hitObject2D.transform.localScale = new Vector2(SCALE_OFF, SCALE_OFF);
                            hitObject2D = null;
                            input_rollover_status[i] = 0;
                        }
                    }
                }
                else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    input_status[i] = INPUT_UP;
                    // Converts the stored start time into a duration; for example, a press at 10.0
                    // s released at 10.4 s leaves 0.4.
                    input_time[i] = Time.realtimeSinceStartup - input_time[i];
                    tapPoint2D = Camera.ScreenToWorldPoint(Input.GetTouch(i).position);
                    collition2D = Physics2D.OverlapPoint(tapPoint2D);
                    input_up_x[i] = (int)Input.GetTouch(i).position.x;
                    input_up_y[i] = (int)Input.GetTouch(i).position.y;
                    input_world_up_x[i] = tapPoint2D.x;
                    input_world_up_y[i] = tapPoint2D.y;
                    if (collition2D)
                    {
                        hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
                        // A button fires only if an object was held from the press. Releasing over
                        // a collider with nothing held leaves the status at INPUT_UP.
                        if (hit2D && hitObject2D != null)
                        {
                            // Called before hitObject2D is cleared, because checkInputUp reads its
                            // name. If the names differ, the status stays INPUT_UP.
                            checkInputUp(i);
                            hitObject2D.transform.localScale = new Vector2(SCALE_OFF, SCALE_OFF);
                            hitObject2D = null;
                            input_rollover_status[i] = 0;
                        }
                    }
                    else
                    {
                        if (hitObject2D != null)
                        {
                            hitObject2D.transform.localScale = new Vector2(SCALE_OFF, SCALE_OFF);
                            hitObject2D = null;
                            input_rollover_status[i] = 0;
                        }
                    }
                }
                else
                {
                    // Stationary and Canceled phases both land here. A held press keeps its object;
                    // a canceled one is shrunk and forgotten, as when a drag leaves every collider.
                    input_status[i] = INPUT_NULL;
                    if (Input.GetTouch(i).phase == TouchPhase.Canceled && hitObject2D != null)
                    {
                        hitObject2D.transform.localScale = new Vector2(SCALE_OFF, SCALE_OFF);
                        hitObject2D = null;
                        input_rollover_status[i] = 0;
                    }
                }
            }
            // In single mode, slot 1 is zeroed when it mirrors slot 0, so a reader of slot 1 does
            // not see slot 0's result twice.
            if (mode == MODE_SINGLE)
            {
               if (input_status[0] == input_status[1]) input_status[1] = 0;
            }
        }
        // Mouse path, taken when input_type is 0. It mirrors the touch path, mapping button down,
        // held and up onto the same phases.
        if (input_type == 0)
        {
            i = 0;
            // Runs once, so only the left button (index 0) is tracked.
            for (; i < 1; i++)
            {
                if (Input.GetMouseButtonDown(i))
                {
                    input_status[i] = INPUT_DOWN;
                    input_time[i] = Time.realtimeSinceStartup;
                    tapPoint2D = Camera.ScreenToWorldPoint(Input.mousePosition);
                    collition2D = Physics2D.OverlapPoint(tapPoint2D);
                    input_down_x[i] = (int)Input.mousePosition.x;
                    input_down_y[i] = (int)Input.mousePosition.y;
                    input_now_x[i] = (int)Input.mousePosition.x;
                    input_now_y[i] = (int)Input.mousePosition.y;
                    input_world_down_x[i] = tapPoint2D.x;
                    input_world_down_y[i] = tapPoint2D.y;
                    input_world_now_x[i] = tapPoint2D.x;
                    input_world_now_y[i] = tapPoint2D.y;
                    if (collition2D)
                    {
                        hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
                        if (hit2D)
                        {
                            if (input_status[i] == INPUT_DOWN)
                            {
                                hit2D.collider.gameObject.transform.localScale = new Vector2(SCALE_ZOOM, SCALE_ZOOM);
                                hitObject2D = hit2D.collider.gameObject;
                                input_status[i] = INPUT_NULL;
                            }
                            if("INPUT_BUTTON_FORWARD" == hit2D.collider.gameObject.name) {
                                input_rollover_status[i] = INPUT_BUTTON_FORWARD;
                            }
                        }
                    }
                }
                else if (Input.GetMouseButton(i))
                {
                    // Fires on every frame the button stays held after the down frame, even
                    // without movement, so positions are refreshed each frame.
                    input_status[i] = INPUT_DOWNING;
                    tapPoint2D = Camera.ScreenToWorldPoint(Input.mousePosition);
                    collition2D = Physics2D.OverlapPoint(tapPoint2D);
                    input_now_x[i] = (int)Input.mousePosition.x;
                    input_now_y[i] = (int)Input.mousePosition.y;
                    input_world_now_x[i] = tapPoint2D.x;
                    input_world_now_y[i] = tapPoint2D.y;
                    if (collition2D)
                    {
                        hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
                        if (hit2D)
                        {
                            if("INPUT_BUTTON_FORWARD" == hit2D.collider.gameObject.name) {
                            } else {
                                input_status[i] = INPUT_NULL;
                            }
                        }
                    }
                    else
                    {
                        if (hitObject2D != null)
                        {
                            hitObject2D.transform.localScale = new Vector2(SCALE_OFF, SCALE_OFF);
                            hitObject2D = null;
                            input_rollover_status[i] = 0;
                        }
                    }
                }
                else if (Input.GetMouseButtonUp(i))
                {
                    input_status[i] = INPUT_UP;
                    input_time[i] = Time.realtimeSinceStartup - input_time[i];
                    tapPoint2D = Camera.ScreenToWorldPoint(Input.mousePosition);
                    collition2D = Physics2D.OverlapPoint(tapPoint2D);
                    input_up_x[i] = (int)Input.mousePosition.x;
                    input_up_y[i] = (int)Input.mousePosition.y;
                    input_world_up_x[i] = tapPoint2D.x;
                    input_world_up_y[i] = tapPoint2D.y;
                    if (collition2D)
                    {
                        hit2D = Physics2D.Raycast(tapPoint2D, -Vector2.up);
                        // As with touch, a button code needs both a held object and a collider
                        // under the release point.
                        if (hit2D && hitObject2D != null)
                        {
                            checkInputUp(i);
                            hitObject2D.transform.localScale = new Vector2(SCALE_OFF, SCALE_OFF);
                            hitObject2D = null;
                            input_rollover_status[i] = 0;
                        }
                    }
                    else
                    {
                        if (hitObject2D != null)
                        {
                            hitObject2D.transform.localScale = new Vector2(SCALE_OFF, SCALE_OFF);
                            hitObject2D = null;
                            input_rollover_status[i] = 0;
                        }
                    }
                }
                else
                {
                    // Unlike the touch path, every frame with the button up resets the status. A
                    // button code from the mouse therefore lasts exactly one frame.
                    input_status[i] = INPUT_NULL;
                }
            }
            // Same slot-1 clearing as on the touch path.
            if (mode == MODE_SINGLE) {
               if (input_status[0] == input_status[1]) input_status[1] = 0;
            }
        }
    }

    /// <summary>
    /// Static, so other scripts can switch modes without an instance. Values other than the two
    /// constants leave multiTouchEnabled unchanged but are still stored in mode.
    /// </summary>
    static public void setMode(int mode_param)
    {
        if (mode_param == MODE_SINGLE)
        {
            Input.multiTouchEnabled = false;
        }
        else if (mode_param == MODE_DOUBLE)
        {
            Input.multiTouchEnabled = true;
        }
        mode = mode_param;
    }

    /// <summary>
    /// Readers call this after consuming a result. Only the two status slots are reset to 0
    /// (INPUT_NULL); positions, times and rollover values are left as they are.
    /// </summary>
    static public void clearInput()
    {
        input_status[0] = 0;
        input_status[1] = 0;
    }

    /// <summary>
    /// Returns the straight-line distance between two points; for example, (0, 0) and (3, 4) give
    /// 5. It uses no fields, so any pair of recorded coordinates can be passed, such as down and
    /// now.
    /// </summary>
    static public float checkInputDistance(float dx, float dy, float nx, float ny)
    {
        return Vector2.Distance(new Vector2(dx, dy), new Vector2(nx, ny));
    }

    /// <summary>
    /// Called only from Update's release branches, after hit2D and hitObject2D have both been
    /// checked. Each line requires the object under the release and the object pressed to carry the
    /// same exact, case-sensitive name. At most one line can match, and if none does the status
    /// stays INPUT_UP. Subclasses may override it to map more names.
    /// </summary>
    public virtual void checkInputUp(int i)
    {
        // Any object name not listed here, INPUT_BUTTON_FORWARD included, produces no button code
        // on release.
        if( "INPUT_BUTTON_REVIEW" == hit2D.collider.gameObject.name && "INPUT_BUTTON_REVIEW" == hitObject2D.name) input_status[i] = INPUT_BUTTON_REVIEW; 
        if( "INPUT_BUTTON_SOUND_ON" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SOUND_ON" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SOUND_ON; 
        if( "INPUT_BUTTON_SOUND_OFF" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SOUND_OFF" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SOUND_OFF; 
        if( "INPUT_BUTTON_START" == hit2D.collider.gameObject.name && "INPUT_BUTTON_START" == hitObject2D.name) input_status[i] = INPUT_BUTTON_START; 
        if( "INPUT_BUTTON_BACK" == hit2D.collider.gameObject.name && "INPUT_BUTTON_BACK" == hitObject2D.name) input_status[i] = INPUT_BUTTON_BACK; 
        if( "INPUT_BUTTON_CLOSE" == hit2D.collider.gameObject.name && "INPUT_BUTTON_CLOSE" == hitObject2D.name) input_status[i] = INPUT_BUTTON_CLOSE; 
        if( "INPUT_BUTTON_SHARE" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SHARE" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SHARE; 
        if( "INPUT_BUTTON_CONFIG" == hit2D.collider.gameObject.name && "INPUT_BUTTON_CONFIG" == hitObject2D.name) input_status[i] = INPUT_BUTTON_CONFIG; 
        if( "INPUT_BUTTON_MESSAGE" == hit2D.collider.gameObject.name && "INPUT_BUTTON_MESSAGE" == hitObject2D.name) input_status[i] = INPUT_BUTTON_MESSAGE; 
        if( "INPUT_BUTTON_RETRY" == hit2D.collider.gameObject.name && "INPUT_BUTTON_RETRY" == hitObject2D.name) input_status[i] = INPUT_BUTTON_RETRY; 
        if( "INPUT_BUTTON_LIST" == hit2D.collider.gameObject.name && "INPUT_BUTTON_LIST" == hitObject2D.name) input_status[i] = INPUT_BUTTON_LIST; 
        if( "INPUT_BUTTON_ANSWER" == hit2D.collider.gameObject.name && "INPUT_BUTTON_ANSWER" == hitObject2D.name) input_status[i] = INPUT_BUTTON_ANSWER; 
        if( "INPUT_BUTTON_NEXT" == hit2D.collider.gameObject.name && "INPUT_BUTTON_NEXT" == hitObject2D.name) input_status[i] = INPUT_BUTTON_NEXT; 
        if( "INPUT_BUTTON_HINT1" == hit2D.collider.gameObject.name && "INPUT_BUTTON_HINT1" == hitObject2D.name) input_status[i] = INPUT_BUTTON_HINT1; 
        if( "INPUT_BUTTON_YES" == hit2D.collider.gameObject.name && "INPUT_BUTTON_YES" == hitObject2D.name) input_status[i] = INPUT_BUTTON_YES; 
        if( "INPUT_BUTTON_NO" == hit2D.collider.gameObject.name && "INPUT_BUTTON_NO" == hitObject2D.name) input_status[i] = INPUT_BUTTON_NO; 
        if( "INPUT_BUTTON_HOME" == hit2D.collider.gameObject.name && "INPUT_BUTTON_HOME" == hitObject2D.name) input_status[i] = INPUT_BUTTON_HOME; 
        if( "INPUT_BUTTON_HINT2" == hit2D.collider.gameObject.name && "INPUT_BUTTON_HINT2" == hitObject2D.name) input_status[i] = INPUT_BUTTON_HINT2; 
        if( "INPUT_BUTTON_AD_CLOSE" == hit2D.collider.gameObject.name && "INPUT_BUTTON_AD_CLOSE" == hitObject2D.name) input_status[i] = INPUT_BUTTON_AD_CLOSE; 
        if( "INPUT_BUTTON_END" == hit2D.collider.gameObject.name && "INPUT_BUTTON_END" == hitObject2D.name) input_status[i] = INPUT_BUTTON_END; 
        if( "INPUT_BUTTON_YES1" == hit2D.collider.gameObject.name && "INPUT_BUTTON_YES1" == hitObject2D.name) input_status[i] = INPUT_BUTTON_YES1; 
        if( "INPUT_BUTTON_NO1" == hit2D.collider.gameObject.name && "INPUT_BUTTON_NO1" == hitObject2D.name) input_status[i] = INPUT_BUTTON_NO1; 
        if( "INPUT_BUTTON_RAKUTEN" == hit2D.collider.gameObject.name && "INPUT_BUTTON_RAKUTEN" == hitObject2D.name) input_status[i] = INPUT_BUTTON_RAKUTEN; 
        if( "INPUT_BUTTON_LINE_CLOSE" == hit2D.collider.gameObject.name && "INPUT_BUTTON_LINE_CLOSE" == hitObject2D.name) input_status[i] = INPUT_BUTTON_LINE_CLOSE; 
        if( "INPUT_BUTTON_LINE_COMPLETE" == hit2D.collider.gameObject.name && "INPUT_BUTTON_LINE_COMPLETE" == hitObject2D.name) input_status[i] = INPUT_BUTTON_LINE_COMPLETE; 
        if( "INPUT_BUTTON_LINE_LINK" == hit2D.collider.gameObject.name && "INPUT_BUTTON_LINE_LINK" == hitObject2D.name) input_status[i] = INPUT_BUTTON_LINE_LINK; 
        if( "INPUT_BUTTON_LINE_KEYGET" == hit2D.collider.gameObject.name && "INPUT_BUTTON_LINE_KEYGET" == hitObject2D.name) input_status[i] = INPUT_BUTTON_LINE_KEYGET; 
        if( "INPUT_BUTTON_LINE_COPY" == hit2D.collider.gameObject.name && "INPUT_BUTTON_LINE_COPY" == hitObject2D.name) input_status[i] = INPUT_BUTTON_LINE_COPY; 
        if( "INPUT_BUTTON_SHOW_WORD0" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SHOW_WORD0" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SHOW_WORD0; 
        if( "INPUT_BUTTON_SHOW_WORD1" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SHOW_WORD1" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SHOW_WORD1; 
        if( "INPUT_BUTTON_SHOW_WORD2" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SHOW_WORD2" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SHOW_WORD2; 
        if( "INPUT_BUTTON_SHOW_WORD3" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SHOW_WORD3" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SHOW_WORD3; 
        if( "INPUT_BUTTON_SHOW_WORD4" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SHOW_WORD4" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SHOW_WORD4; 
        if( "INPUT_BUTTON_SHOW_WORD5" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SHOW_WORD5" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SHOW_WORD5; 
        if( "INPUT_BUTTON_SHOW_WORD6" == hit2D.collider.gameObject.name && "INPUT_BUTTON_SHOW_WORD6" == hitObject2D.name) input_status[i] = INPUT_BUTTON_SHOW_WORD6; 
        if( "INPUT_BUTTON_INPUT_WORD0" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD0" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD0; 
        if( "INPUT_BUTTON_INPUT_WORD1" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD1" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD1; 
        if( "INPUT_BUTTON_INPUT_WORD2" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD2" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD2; 
        if( "INPUT_BUTTON_INPUT_WORD3" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD3" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD3; 
        if( "INPUT_BUTTON_INPUT_WORD4" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD4" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD4; 
        if( "INPUT_BUTTON_INPUT_WORD5" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD5" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD5; 
        if( "INPUT_BUTTON_INPUT_WORD6" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD6" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD6; 
        if( "INPUT_BUTTON_INPUT_WORD7" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD7" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD7; 
        if( "INPUT_BUTTON_INPUT_WORD8" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD8" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD8; 
        if( "INPUT_BUTTON_INPUT_WORD9" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD9" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD9; 
        if( "INPUT_BUTTON_INPUT_WORD10" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD10" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD10; 
        if( "INPUT_BUTTON_INPUT_WORD11" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD11" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD11; 
        if( "INPUT_BUTTON_INPUT_WORD12" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD12" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD12; 
        if( "INPUT_BUTTON_INPUT_WORD13" == hit2D.collider.gameObject.name && "INPUT_BUTTON_INPUT_WORD13" == hitObject2D.name) input_status[i] = INPUT_BUTTON_INPUT_WORD13; 
        if( "INPUT_BUTTON_DEBUG0" == hit2D.collider.gameObject.name && "INPUT_BUTTON_DEBUG0" == hitObject2D.name) input_status[i] = INPUT_BUTTON_DEBUG0; 
        if( "INPUT_BUTTON_DEBUG1" == hit2D.collider.gameObject.name && "INPUT_BUTTON_DEBUG1" == hitObject2D.name) input_status[i] = INPUT_BUTTON_DEBUG1; 
        if( "INPUT_BUTTON_DEBUG2" == hit2D.collider.gameObject.name && "INPUT_BUTTON_DEBUG2" == hitObject2D.name) input_status[i] = INPUT_BUTTON_DEBUG2; 
        if( "INPUT_BUTTON_DEBUG3" == hit2D.collider.gameObject.name && "INPUT_BUTTON_DEBUG3" == hitObject2D.name) input_status[i] = INPUT_BUTTON_DEBUG3; 
        if( "INPUT_BUTTON_DEBUG4" == hit2D.collider.gameObject.name && "INPUT_BUTTON_DEBUG4" == hitObject2D.name) input_status[i] = INPUT_BUTTON_DEBUG4; 
    }
}
