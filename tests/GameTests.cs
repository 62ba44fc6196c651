using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneSingleton : MonoSingleton<SceneSingleton> { }

public class MadeSingleton : MonoSingleton<MadeSingleton> { }

// Each test has a player data folder of its own and reads what the stand-ins log.
public class GameTests : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// xUnit makes a new class instance for every test, so every test gets an empty folder.
    /// </summary>
    readonly string data = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        // Application.persistentDataPath reads this variable on every access, so PlayerPrefs and
        // ad files land in this test's folder.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
    }

    string Log()
    {
        var text = log.ToString();
        // Clearing after reading means each assertion sees only the output since the previous Log
        // call.
        log.GetStringBuilder().Clear();
        return text;
    }

    // As the scene does: created inactive, fields set, then activated.
    static T Scene<T>(Action<T> setUp = null) where T : Component
    {
        // Fields are set while the object is inactive, so Awake, OnEnable and Start see them on
        // activation.
        var gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);
        var component = gameObject.AddComponent<T>();
        setUp?.Invoke(component);
        gameObject.SetActive(true);
        return component;
    }

    static AdvertismentScript Ads() => Scene<AdvertismentScript>(ads =>
    {
        ads.panel = new GameObject("BannerPanel");
        // The panel starts hidden, so the tests can see ShowBanner and DisableAds switch it.
        ads.panel.SetActive(false);
    });

    [Fact]
    public void AdStartUpFollowsStoredConsent()
    {
        var ads = Ads();
        // With no consent stored, waking the script does not initialize Appodeal.
        Assert.DoesNotContain("initialize", Log());
        PlayerPrefs.SetInt("result_gdpr", 0);
        ads.Init();
        Assert.Contains("consent False", Log());
        PlayerPrefs.SetInt("result_gdpr", 1);
        Ads();
        Assert.Contains("consent True", Log());
        // Deleting the prefs file drops result_gdpr, so the last case hangs on isNotNeedtoShowGPDR
        // alone.
        File.Delete(Path.Combine(data, "prefs.txt"));
        PlayerPrefs.SetInt("isNotNeedtoShowGPDR", 1);
        Ads();
        Assert.Contains("consent True", Log());
    }

    [Fact]
    public void InterstitialsWaitTheIntervalAndStopOnceBought()
    {
        PlayerPrefs.SetInt("result_gdpr", 1);
        var ads = Ads();
        ads.ShowInterstitialIfNeeded();
        // No prevInterTime is stored yet, and no interstitial shows.
        Assert.DoesNotContain("show(INTERSTITIAL)", Log());
        // The stored time is DateTime.ToBinary as text, set 121 seconds back.
        PlayerPrefs.SetString("prevInterTime", DateTime.Now.AddSeconds(-121).ToBinary().ToString());
        ads.ShowInterstitialIfNeeded();
        ads.ShowInterstitialIfNeeded();
        // Two pieces mean the text appears exactly once: the first call shows, and the second
        // falls inside the interval again.
        Assert.Equal(2, Log().Split("show(INTERSTITIAL): shown").Length);
        PlayerPrefs.SetInt(AdvertismentScript.NO_BANNER_INTER_KEY, 1);
        ads.ShowInterstitial();
        Assert.DoesNotContain("show(INTERSTITIAL)", Log());
    }

    [Fact]
    public void BannerShowsOnceUnlessBought()
    {
        PlayerPrefs.SetInt("result_gdpr", 1);
        var ads = Ads();
        Assert.True(ads.ShowBanner());
        Assert.True(ads.panel.activeSelf);
        // A second ShowBanner on the same script returns false.
        Assert.False(ads.ShowBanner());
        ads.DisableAds();
        Assert.False(ads.panel.activeSelf);
        Assert.Contains("hide(BANNER_BOTTOM)", Log());
        PlayerPrefs.SetInt(AdvertismentScript.NO_BANNER_INTER_KEY, 1);
        ads = Ads();
        Assert.False(ads.ShowBanner());
        Assert.False(ads.panel.activeSelf);
    }

    [Fact]
    public void RewardedVideoShowsOnceInitialised()
    {
        PlayerPrefs.SetInt("result_gdpr", 1);
        var ads = Ads();
        Assert.True(ads.isRewardedVideoLoaded());
        Assert.True(ads.ShowRewardedVideo());
        Assert.Contains("show(REWARDED_VIDEO): shown", Log());
    }

    [Fact]
    public void CrossPromotionShowsTheDownloadedSetAndTheBundledBanner()
    {
        static AdsChanger Changer() => Scene<AdsChanger>(changer =>
        {
            changer.adTexture = changer.gameObject.AddComponent<RawImage>();
            changer.adText = changer.gameObject.AddComponent<Text>();
        });
        // With no adsVersion and no downloaded files, ChangeAd must still run without throwing.
        Changer().ChangeAd();

        PlayerPrefs.SetInt("adsVersion", 2);
        File.WriteAllText(Path.Combine(data, "adJson2.json"),
            "{\"ads\":[{\"name\":\"Cats\",\"package_id\":\"com.example.cats\"},{\"name\":\"Dogs\",\"package_id\":\"com.example.dogs\"}]}");
        // LoadImage accepts these 24 bytes and reads 8 by 4 from them, the size checked for Cats;
        // Dogs gets a file that LoadImage rejects.
        byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 8, 0, 0, 0, 4 };
        File.WriteAllBytes(Path.Combine(data, "adImage0.png"), png);
        File.WriteAllText(Path.Combine(data, "adImage1.png"), "not a png");
        var adsChanger = Changer();
        var shown = new Dictionary<string, Texture>();
        // 200 random picks make all three ads turn up: the two downloaded ones and a 64-pixel-wide
        // texture for the bundled banner.
        for (int i = 0; i < 200; i++)
        {
            adsChanger.ChangeAd();
            shown[adsChanger.adText.text] = adsChanger.adTexture.texture;
        }
        Assert.Equal(3, shown.Count);
        Assert.Equal((8, 4), (shown["Cats"].width, shown["Cats"].height));
        // A rejected image leaves Dogs with no texture.
        Assert.Null(shown["Dogs"]);
        Assert.Contains(shown.Values, texture => texture != null && texture.width == 64);

        while (adsChanger.adText.text != "Cats")
            adsChanger.ChangeAd();
        Log();
        adsChanger.OnAdClicked();
        // The event name ends with a space before the newline.
        Assert.Equal($"Flurry event: com.example.cats clicked \nOpen URL: market://details?id=com.example.cats\n", Log());
    }

    [Fact]
    public void InsetsFollowTheAdRemoval()
    {
        RectTransform rect = null;
        var insets = Scene<CheckAdsBought>(check =>
        {
            rect = check.gameObject.AddComponent<RectTransform>();
            (check.bot, check.top, check.nobot, check.notop) = (150, 100, 10, 20);
        });
        // offsetMin.y takes bot and offsetMax.y the negated top: 150 and -100, then 10 and -20
        // once bought.
        Assert.Equal((150f, -100f), (rect.offsetMin.y, rect.offsetMax.y));
        PlayerPrefs.SetInt(AdvertismentScript.NO_BANNER_INTER_KEY, 1);
        // Reactivating runs OnEnable again but not Awake or Start, so the insets must be rechecked
        // there.
        insets.gameObject.SetActive(false);
        insets.gameObject.SetActive(true);
        Assert.Equal((10f, -20f), (rect.offsetMin.y, rect.offsetMax.y));
    }

    [Fact]
    public void AdsPanelHidesOnceBought()
    {
        Assert.True(Scene<CheckAdsPanel>().gameObject.activeSelf);
        PlayerPrefs.SetInt(AdvertismentScript.NO_BANNER_INTER_KEY, 1);
        // With the ads bought, the panel deactivates itself on waking.
        Assert.False(Scene<CheckAdsPanel>().gameObject.activeSelf);
    }

    [Fact]
    public void FreePhotoButtonFollowsTheCountAndVideoRemoval()
    {
        // An English UI culture makes the text "Photos left".
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        static CheckAvailablePhotos Photos() => Scene<CheckAvailablePhotos>(photos =>
        {
            photos.addButton = new GameObject("AddPhoto");
            photos.remText = photos.gameObject.AddComponent<Text>();
        });
        var photos = Photos();
        Assert.True(photos.addButton.activeSelf);
        // With no customCount stored, the count is 3.
        Assert.Equal("Photos left: 3", photos.remText.text);
        PlayerPrefs.SetInt("customCount", 0);
        // A count of 0 hides the button.
        Assert.False(Photos().addButton.activeSelf);
        PlayerPrefs.SetInt(AdvertismentScript.NO_VIDEO_KEY, 1);
        photos = Photos();
        Assert.True(photos.addButton.activeSelf);
        // Once videos are bought the button shows regardless of the count, and the text is empty.
        Assert.Equal("", photos.remText.text);
    }

    [Fact]
    public void LocalisationFollowsTheSystemLanguage()
    {
        var localization = MonoSingleton<LocalizationService>.Instance;
        // ru-RU maps to SystemLanguage.Russian through the culture's English name, and so to the
        // Russian column.
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        Assert.Equal("Осталось фото", localization.GetTextByKey("remPhoto"));
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        // French has no SystemLanguage value, so it gives Unknown, which has no column, and the
        // English text is used.
        Assert.Equal("Photos left", localization.GetTextByKey("remPhoto"));
        // A key that is missing comes back unchanged.
        Assert.Equal("unknown", localization.GetTextByKey("unknown"));
    }

    [Fact]
    public void CsvGridIsColumnByRow()
    {
        var grid = CSVReader.SplitCsvGrid("a,\"b, \"\"c\"\"\"" + Environment.NewLine + "d");
        // The first index is the column and the second the row; the quoted field keeps its comma,
        // doubled quotes become one, and unfilled cells are null.
        Assert.Equal(new[,] { { "a", "d", null }, { "b, \"c\"", null, null } }, grid);
    }

    [Fact]
    public void SingletonIsFoundOrMadeAndEndsWhenDestroyed()
    {
        var inScene = Scene<SceneSingleton>();
        // An instance already in the scene is returned as it is.
        Assert.Same(inScene, SceneSingleton.Instance);
        var made = MadeSingleton.Instance;
        // With none in the scene, Instance makes a GameObject named after the type.
        Assert.Equal("MadeSingleton", made.gameObject.name);
        Assert.True(made.IsLive());
        UnityEngine.Object.Destroy(made.gameObject);
        // Once its object is destroyed, Instance gives null.
        Assert.Null(MadeSingleton.Instance);
        Assert.False(made.IsLive());
    }

    [Fact]
    public void SafeInvokeCallsWithArgumentsAndSkipsNull()
    {
        var calls = new List<string>();
        ((Action)null).SafeInvoke();
        ((Action<int>)null).SafeInvoke(1);
        ((Action<int, string>)null).SafeInvoke(1, "b");
        ((Action)(() => calls.Add("none"))).SafeInvoke();
        ((Action<int>)(a => calls.Add($"{a}"))).SafeInvoke(1);
        ((Action<int, string>)((a, b) => calls.Add($"{a}{b}"))).SafeInvoke(2, "b");
        // Each call passes its arguments in order.
        Assert.Equal(new[] { "none", "1", "2b" }, calls);
    }
}
