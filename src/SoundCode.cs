/*
 * Plays background music and sound effects through five scene AudioSource objects, one for music
 * and four for effects. Start caches those objects and copies the inspector clips into static
 * arrays. The static play, stop, volume and pitch methods need no instance, but they work only
 * after Start has run. Counted effects rotate across three sources so up to three can overlap,
 * while uncounted effects share the fourth source.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class SoundCode : MonoBehaviour
{
    /// <summary>
    /// Inspector arrays; Start copies only bgmClip[0] and seClip[0] to seClip[3], so the other
    /// slots of the static arrays stay null.
    /// </summary>
    public AudioClip[] bgmClip = new AudioClip[8];
    public AudioClip[] seClip = new AudioClip[24];

    public static AudioClip[] audioClipBgm = new AudioClip[8];
    public static AudioClip[] audioClipSe = new AudioClip[24];

    public static GameObject objectSoundBGM;
    public static GameObject objectSoundSE0;
    public static GameObject objectSoundSE1;
    public static GameObject objectSoundSE2;
    public static GameObject objectSoundSE3;

    /// <summary>
    /// Indices into audioClipSe; SuccessCode also plays index 2 directly.
    /// </summary>
    public const int SE_SELECT = 0;
    public const int SE_SPAWN = 1;
    public const int SE_OPEN = 3;

    /// <summary>
    /// -1 means no music has been started or it was stopped; checkBGM reports this value.
    /// </summary>
    public static int bgm_index = -1;
    public static int se_count;

    #region Start
    public virtual void Start()
    {
        objectSoundBGM = GameObject.Find("System/AudioBGM");
        objectSoundSE0 = GameObject.Find("System/AudioSE0");
        objectSoundSE1 = GameObject.Find("System/AudioSE1");
        objectSoundSE2 = GameObject.Find("System/AudioSE2");
        objectSoundSE3 = GameObject.Find("System/AudioSE3");

        audioClipBgm[0] = UnityEngine.Object.Instantiate(bgmClip[0]) as AudioClip;

        audioClipSe[0] = UnityEngine.Object.Instantiate(seClip[0]) as AudioClip;
        audioClipSe[1] = UnityEngine.Object.Instantiate(seClip[1]) as AudioClip;
        audioClipSe[2] = UnityEngine.Object.Instantiate(seClip[2]) as AudioClip;
        audioClipSe[3] = UnityEngine.Object.Instantiate(seClip[3]) as AudioClip;
    }
    #endregion

    #region playBGM

    public static void playBGM(int num, bool loop_flag)
    {
        AudioSource audioSource = null;
        audioSource = ((AudioSource)(objectSoundBGM.GetComponent(typeof(AudioSource))));
        audioSource.clip = audioClipBgm[num];
        audioSource.loop = loop_flag;
        audioSource.Play();
        bgm_index = num;
    }
    #endregion

    #region stopBGM

    public static void stopBGM()
    {
        AudioSource audioSource = ((AudioSource)(objectSoundBGM.GetComponent(typeof(AudioSource))));
        audioSource.Stop();
        bgm_index = -1;
    }

    public static int checkBGM()
    {
        return bgm_index;
    }
    #endregion

    #region playSE

    public static void playSE(int num, bool count_use)
    {
        AudioSource audioSource = null;

        // An uncounted effect always uses SE3, so it cuts off any uncounted effect still playing
        // there.
        if (count_use)
        {

            // Round robin over SE0, SE1 and SE2: se_count 2 picks SE2 and then wraps to 0, so a
            // fourth counted sound restarts SE0.
            if (se_count == 0)
                audioSource = ((AudioSource)(objectSoundSE0.GetComponent(typeof(AudioSource))));

            if (se_count == 1)
                audioSource = ((AudioSource)(objectSoundSE1.GetComponent(typeof(AudioSource))));

            if (se_count == 2)
                audioSource = ((AudioSource)(objectSoundSE2.GetComponent(typeof(AudioSource))));

            se_count++;
            if (se_count >= 3)
                se_count = 0;
        }
        else
            audioSource = ((AudioSource)(objectSoundSE3.GetComponent(typeof(AudioSource))));

        audioSource.clip = audioClipSe[num];
        // Looping is forced off because effects play once, even on a source left looping
        // elsewhere.
        audioSource.loop = false;
        audioSource.Play();
    }
    #endregion
    
    #region stopSE
    /// <summary>
    /// Stops all four effect sources but leaves se_count as it is, so the rotation continues from
    /// where it was.
    /// </summary>
    public static void stopSE()
    {
        AudioSource audioSource = null;

        audioSource = ((AudioSource)(objectSoundSE0.GetComponent(typeof(AudioSource))));
        audioSource.Stop();

        audioSource = ((AudioSource)(objectSoundSE1.GetComponent(typeof(AudioSource))));
        audioSource.Stop();

        audioSource = ((AudioSource)(objectSoundSE2.GetComponent(typeof(AudioSource))));
        audioSource.Stop();

        audioSource = ((AudioSource)(objectSoundSE3.GetComponent(typeof(AudioSource))));
        audioSource.Stop();

    }
    #endregion

    #region setBGMVolume

    public static void setBGMVolume(float data)
    {
        AudioSource audioSource = ((AudioSource)(objectSoundBGM.GetComponent(typeof(AudioSource))));
        audioSource.volume = data;
    }
    #endregion

    #region setSEVolume

    /// <summary>
    /// The same volume is applied to all four effect sources; music volume is set separately.
    /// </summary>
    public static void setSEVolume(float data)
    {

        AudioSource audioSource0 = ((AudioSource)(objectSoundSE0.GetComponent(typeof(AudioSource))));
        AudioSource audioSource1 = ((AudioSource)(objectSoundSE1.GetComponent(typeof(AudioSource))));
        AudioSource audioSource2 = ((AudioSource)(objectSoundSE2.GetComponent(typeof(AudioSource))));
        AudioSource audioSource3 = ((AudioSource)(objectSoundSE3.GetComponent(typeof(AudioSource))));

        audioSource0.volume = data;
        audioSource1.volume = data;
        audioSource2.volume = data;
        audioSource3.volume = data;
    }
    #endregion

    #region setBGMPitch

    /// <summary>
    /// Changes pitch only on the music source.
    /// </summary>
    public static void setBGMPitch(float data)
    {
        AudioSource audioSource = ((AudioSource)(objectSoundBGM.GetComponent(typeof(AudioSource))));
        audioSource.pitch = data;
    }
    #endregion
    
    #region Main
    public virtual void Main()
    {
    }
    #endregion

}
