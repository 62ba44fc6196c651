// Plays the engine's and the scene's part: builds the scene that the game's scripts expect, prints
// what a player would see, then calls `Type.Method` for each line of standard input, as a button would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Components added to an inactive object are not woken, so each object below gets its fields set
// before its Awake, OnEnable and Start run on activation.
static GameObject Inactive(string name)
{
    var gameObject = new GameObject(name);
    gameObject.SetActive(false);
    return gameObject;
}

var bannerPanel = Inactive("BannerPanel");
var ads = Inactive("Ads");
ads.AddComponent<AdvertismentScript>().panel = bannerPanel;

var crossPromo = Inactive("CrossPromo");
var adsChanger = crossPromo.AddComponent<AdsChanger>();
adsChanger.adTexture = crossPromo.AddComponent<RawImage>();
adsChanger.adText = crossPromo.AddComponent<Text>();

var content = Inactive("Content");
var contentRect = content.AddComponent<RectTransform>();
var checkAdsBought = content.AddComponent<CheckAdsBought>();
// Content shows offsetMin.y 150 and offsetMax.y -100 while ads are not bought, and 0 and 0 if they
// were already bought when it woke.
checkAdsBought.bot = 150;
checkAdsBought.top = 100;
checkAdsBought.nobot = 0;
checkAdsBought.notop = 0;

var adsPanel = Inactive("AdsPanel");
adsPanel.AddComponent<CheckAdsPanel>();

var photos = Inactive("Photos");
var checkAvailablePhotos = photos.AddComponent<CheckAvailablePhotos>();
checkAvailablePhotos.addButton = new GameObject("AddPhoto");
checkAvailablePhotos.remText = photos.AddComponent<Text>();

// Objects wake one after another, each finishing Awake, OnEnable and Start before the next one
// starts.
foreach (var gameObject in new[] { ads, crossPromo, content, adsPanel, photos })
    gameObject.SetActive(true);

void PrintState()
{
    // A missing texture and a destroyed one both test false through Object's bool conversion, so
    // both print as no texture.
    var texture = adsChanger.adTexture.texture;
    Console.WriteLine($"BannerPanel active: {bannerPanel.activeSelf}");
    Console.WriteLine($"Cross-promotion: {adsChanger.adText.text} ({(texture ? texture.width + "x" + texture.height : "no texture")})");
    Console.WriteLine($"Content offsetMin.y: {contentRect.offsetMin.y}, offsetMax.y: {contentRect.offsetMax.y}");
    Console.WriteLine($"AdsPanel active: {adsPanel.activeSelf}");
    Console.WriteLine($"AddPhoto active: {checkAvailablePhotos.addButton.activeSelf}, remText: {checkAvailablePhotos.remText.text}");
}

PrintState();
string command;
while ((command = Console.ReadLine()) != null)
{
    var parts = command.Trim().Split('.');
    // A command reads Type.Method, e.g. AdvertismentScript.ShowBanner; the type is looked up in
    // the scripts' assembly, and text without exactly one dot is unknown.
    var type = parts.Length == 2 ? typeof(AdsChanger).Assembly.GetType(parts[0]) : null;
    // Only a public instance method with no parameters matches.
    var method = type?.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
    // The first live component of that type is called, whether its object is active or not.
    var target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
    if (method == null || target == null)
    {
        Console.WriteLine($"Unknown command: {command}");
        continue;
    }
    var result = method.Invoke(target, null);
    // A bool result prints as, say, "AdvertismentScript.ShowBanner returned True".
    if (method.ReturnType != typeof(void))
        Console.WriteLine($"{command} returned {result}");
    PrintState();
}
