// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, AccountType): a
// plain stand-in that sends nothing and logs each session's start and end and its account.
using System;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingData: session start (app " + appId + ", channel " + channelId + ")");
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingData: session end");
    }

    /// <summary>The same id on every run on this machine.</summary>
    public static string GetDeviceId()
    {
        uint hash = 2166136261;
        foreach (char c in Environment.MachineName) hash = (hash ^ c) * 16777619;
        return "device-" + hash.ToString("x8");
    }
}

public enum AccountType
{
    ANONYMOUS
}

public class TDGAAccount
{
    readonly string accountId;

    TDGAAccount(string accountId)
    {
        this.accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData: account " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetAccountType(AccountType type)
    {
        Debug.Log("TalkingData: account " + accountId + " is " + type);
    }
}
