// Stand-in for the Android services plug-in (not its code): analytics and ads print what they are
// asked; billing is reachable but every purchase answers unpaid and credits nothing.
using System;

public static class SA_Singleton<T> where T : class, new()
{
    static T single;
    public static T instance => single ??= new T();
}

public class AndroidGoogleAnalytics
{
    public void StartTracking() => Console.WriteLine("Analytics: tracking started");
    public void SendView(string view) => Console.WriteLine("Analytics: view " + view);
}

public class AndroidAdMobBannerInterstitial
{
    public static AndroidAdMobBannerInterstitial ADMOB = new AndroidAdMobBannerInterstitial();
    public void ShowBanner() => Console.WriteLine("AdMob: banner shown");
}

public static class GameBillingManager
{
    public static bool isInited = true;
}

public class AndroidInAppPurchaseManager
{
    public static AndroidInAppPurchaseManager Instance = new AndroidInAppPurchaseManager();
    public void Purchase(string sku) => Console.WriteLine("Billing: " + sku + " answered unpaid, nothing credited");
}
