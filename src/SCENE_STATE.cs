/*
 * Declares four scene states in order, MAIN through END, valued 0 to 3.
 */
using System;

[Serializable]
public enum SCENE_STATE
{
    MAIN,
    QUIT_WAIT,
    QUIT,
    END
}
