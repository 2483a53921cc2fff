// Stand-ins of the TalkingData analytics SDK and the Bugly crash-reporting SDK: they print what
// they are given.
using System;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Console.WriteLine("TalkingData start: " + appId + ", " + channelId);
    }

    public static string GetDeviceId()
    {
        // Gives this computer's name, where the real SDK returns its own device ID.
        return Environment.MachineName;
    }
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        Console.WriteLine("TalkingData account: " + accountId);
        return new TDGAAccount();
    }
}

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
        Console.WriteLine("Bugly debug mode: " + enable);
    }

    public static void InitWithAppId(string appId)
    {
        Console.WriteLine("Bugly init: " + appId);
    }

    public static void EnableExceptionHandler()
    {
        Console.WriteLine("Bugly exception handler on");
    }
}
