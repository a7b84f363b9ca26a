// Stand-ins for the ad, reward and sharing SDKs (Five, maio, Rakuten Reward, SocialConnector). The
// services are not rebuilt: an ad loads blank by the next frame, no video is ever ready, there are
// no rewards, and what would reach a service is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FiveAdFormat
{
    SmartPhoneSmall
}

public enum FiveAdState
{
    NotLoaded,
    Loaded
}

public class FiveAdConfig
{
    public List<FiveAdFormat> formats = new List<FiveAdFormat>();
    public bool isTest;

    public FiveAdConfig(string appId)
    {
    }
}

public static class FiveAd
{
    public static void Initialize(FiveAdConfig config, GameObject listener)
    {
    }

    public static void EnableLoading(bool enabled)
    {
    }
}

public class FiveAdCustomLayout
{
    // The ad arrives after the frame that asked for it, as a network load would.
    float loadTime = -1;
    int width;
    int height;

    public FiveAdCustomLayout(string slotId, int width)
    {
    }

    public void LoadAd()
    {
        loadTime = Time.time;
        width = 300;
        height = 250;
    }

    public FiveAdState GetState()
    {
        return (loadTime >= 0 && Time.time > loadTime) ? FiveAdState.Loaded : FiveAdState.NotLoaded;
    }

    public int GetWidth()
    {
        return width;
    }

    public int GetHeight()
    {
        return height;
    }

    public void Add(int x, int y)
    {
        Console.WriteLine("FiveAdCustomLayout.Add(" + x + ", " + y + ")");
    }

    public void Remove()
    {
        Console.WriteLine("FiveAdCustomLayout.Remove()");
    }
}

public class MaioInitializer : MonoBehaviour
{
    int present;

    public bool CheckCanShow()
    {
        return false;
    }

    public void ShowAd()
    {
    }

    public int CheckPresent()
    {
        return present;
    }

    public void SetPresent(int value)
    {
        present = value;
    }
}

public class RakutenReward
{
    static readonly RakutenReward instance = new RakutenReward();

    public static RakutenReward GetInstance()
    {
        return instance;
    }

    public int GetUnclaimedCount()
    {
        return 0;
    }

    public void OpenPortal()
    {
        Console.WriteLine("RakutenReward.OpenPortal()");
    }

    public void LogAction(string actionCode)
    {
        Console.WriteLine("RakutenReward.LogAction(" + actionCode + ")");
    }
}

public static class SocialConnector
{
    public static void Share(string text, string url)
    {
        Console.WriteLine("SocialConnector.Share(" + text + ", " + url + ")");
    }

    public static void Share(string text, string url, string textureUrl)
    {
        Console.WriteLine("SocialConnector.Share(" + text + ", " + url + ", " + textureUrl + ")");
    }
}
