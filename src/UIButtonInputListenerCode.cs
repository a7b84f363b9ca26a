/*
 * A UI button callback stores its inspector-set code in a static field the game's state code
 * shares.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class UIButtonInputListenerCode : MonoBehaviour
{

    public int code;

    public virtual void UIButtonInputListener()
    {
        MainProcessCode.ui_button_input_status = code;
    }

    #region Main
    public virtual void Main()
    {

    }
    #endregion

}
