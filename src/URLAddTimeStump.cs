using System;

/// <summary>
/// Appends the current time to a request URL as a query parameter, so that no cache answers the
/// request.
/// </summary>
public class URLAddTimeStump
{
    public static string urlAddTimeStump(string url)
    {
        string separator = "?";

        if (url.Contains("?")) separator = "&";

        return url + separator + "time=" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
    }
}
