/*
 * Tests the singleton helpers. Plain CSingleton builds one instance lazily. CSingletonMono's
 * Instance only finds an existing component, while newInstance also creates one. StoreKit keeps a
 * single object, and achievement reports go through Unity's Social API.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class SingletonTests : GameTest
{
    /// <summary>
    /// The static counter counts constructions. The test expects exactly one, so nothing else may
    /// build a Counted.
    /// </summary>
    class Counted { public static int iMade; public Counted() { iMade++; } }
    class Probe : MonoBehaviour { }

    [Fact]
    public void SingletonMakesOneInstance()
    {
        Counted a = CSingleton<Counted>.Instance;
        Assert.Same(a, CSingleton<Counted>.Instance);
        Assert.Equal(1, Counted.iMade);
    }

    [Fact]
    public void MonoSingletonFindsMakesAndReplacesDestroyed()
    {
        // Instance finds but never creates, so with no Probe in the scene it returns null.
        Assert.Null(CSingletonMono<Probe>.Instance);
        Probe pPlaced = new GameObject("placed").AddComponent<Probe>();
        Assert.Same(pPlaced, CSingletonMono<Probe>.Instance);
        Assert.Same(pPlaced, CSingletonMono<Probe>.newInstance);
        Object.Destroy(pPlaced.gameObject);
        EngineHost.Step(0.1f);
        // A destroyed component compares equal to null only after the frame step. newInstance then
        // builds a fresh GameObject named after the type.
        Assert.True(CSingletonMono<Probe>.Instance == null);
        Probe pMade = CSingletonMono<Probe>.newInstance;
        Assert.True(pMade != null);
        Assert.NotSame(pPlaced, pMade);
        Assert.Equal("Probe", pMade.gameObject.name);
        Assert.Single(Object.FindObjectsOfType<Probe>());
    }

    [Fact]
    public void StoreKitInstanceMakesOneObject()
    {
        StoreKit pKit = StoreKit.instance;
        Assert.Same(pKit, StoreKit.instance);
        Assert.Equal("StoreKit", pKit.gameObject.name);
        Assert.Single(Object.FindObjectsOfType<StoreKit>());
    }

    [Fact]
    public void AchievementOffIosReportsThroughSocial()
    {
        // The active platform is restored in finally so other tests keep their own. The float 50
        // is recorded as progress 50.0.
        ISocialPlatform pBefore = Social.Active;
        try
        {
            Social.Active = new UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform();
            GKAchievementReporter.ReportAchievement("boss_hunter", 50f, true);
            Social.Report kReport = Assert.Single(Social.Reports);
            Assert.Equal("boss_hunter", kReport.id);
            Assert.Equal(50.0, kReport.progress);
        }
        finally { Social.Active = pBefore; }
    }
}
