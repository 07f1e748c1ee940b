using System;
using System.Collections.Generic;

/// <summary>
/// Settings and helpers shared by the game's classes.
/// </summary>
public class Constant
{
    // 游戏服务器地址: this machine's loopback, where the game server stand-in listens by default.
    public static string url = "http://127.0.0.1:18080/";
    // 请求是否由android端加密
    public static bool isEncrypte = false;
    // Positions whose video reward the game grants itself; filled by the game's screens.
    public static List<string> specialPosList = new List<string>();

    private static long eventKeyNum;

    public static string URL()
    {
        return url;
    }

    public static bool IsEncrypte()
    {
        return isEncrypte;
    }

    public static long GetTimeStamp(bool millisecond)
    {
        DateTimeOffset now = DateTimeOffset.Now;
        return millisecond ? now.ToUnixTimeMilliseconds() : now.ToUnixTimeSeconds();
    }

    /// <summary>
    /// True when two millisecond stamps fall on different local days.
    /// </summary>
    public static bool IsDiffDate(long stamp1, long stamp2)
    {
        return DateTimeOffset.FromUnixTimeMilliseconds(stamp1).LocalDateTime.Date != DateTimeOffset.FromUnixTimeMilliseconds(stamp2).LocalDateTime.Date;
    }

    public static string GetTransId()
    {
        return Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// A handler key never handed out before.
    /// </summary>
    public static string GetEventKey()
    {
        eventKeyNum++;
        return "handler_" + eventKeyNum;
    }

    public static bool ADVideoIsSpecial(string pos)
    {
        // pos comes from JSONObject.ToString, which leaves quotes around a string.
        return specialPosList.Contains(pos.Trim('"'));
    }
}
