using Xunit;

public class PrivacyTests : GameTest
{
    // Yes stays disabled until the box is ticked; Yes sets the flag, passes GDPR consent and
    // creates AppsFlyerManager; No only closes the popup, which comes back on the next start.
    [Fact]
    public void YesNeedsTheCheckboxAndNoAsksAgainNextStart()
    {
        GameHost.Boot();
        GameHost.Click("PopupPrivacyConfirmation/yesButton");
        Assert.NotNull(GameHost.TryFind("PopupPrivacyConfirmation"));

        GameHost.Click("PopupPrivacyConfirmation/noButton");
        Assert.Null(GameHost.TryFind("PopupPrivacyConfirmation"));
        Assert.False(data.FlagIsSet(FlagType.PRIVACY_POLICY_ACCEPTED));
        Assert.False(AppsFlyerManager.exists);

        GameHost.Boot();
        GameHost.Toggle("PopupPrivacyConfirmation/acceptButton");
        string output = CaptureOutput(() => GameHost.Click("PopupPrivacyConfirmation/yesButton"));
        Assert.Contains("UnityAds: metadata gdpr {consent=true}", output);
        Assert.True(data.FlagIsSet(FlagType.PRIVACY_POLICY_ACCEPTED));
        Assert.True(AppsFlyerManager.exists);
        Assert.False(Singleton<PopupManager>.Instance.isPopupShowing);

        data.SaveData(false);
        Restart();
        Assert.Null(GameHost.TryFind("PopupPrivacyConfirmation"));
        Assert.True(AppsFlyerManager.exists);
    }
}
