/*
 * Loads a cached ad list and its images from persistent storage at startup, then shows one
 * randomly chosen entry in a UI image and text. It also keeps that entry's package id, so a click
 * logs an event and opens the store page for whichever package was shown last. The cached file to
 * read is picked by the saved adsVersion number, and version 0 means nothing is read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdsChanger : MonoBehaviour
{
    public RawImage adTexture;
    public Text adText;
    bool ch;
    AdsModel downloadedAds = new AdsModel();

    string marketUrl = "market://details?id=";
    string packageName = "com.belmeto.coloring.voxels";

    void Start()
    {
        int adsVersion = PlayerPrefs.GetInt("adsVersion", 0);
        // The cache is read only when a version above 0 is saved and its file exists. Otherwise
        // downloadedAds keeps its initial value.
        if (File.Exists(Application.persistentDataPath + "/adJson"+ adsVersion + ".json") && adsVersion>0)
        {
            string dataAsJson = File.ReadAllText(Application.persistentDataPath + "/adJson" + adsVersion + ".json");
            downloadedAds = JsonUtility.FromJson<AdsModel>(dataAsJson);
            for (int i = 0; i < downloadedAds.ads.Length; i++)
            {
                // The 2x2 size is only a starting size, because LoadImage resizes the texture to
                // the decoded image. Images are matched by index, so ad i uses adImage{i}.png, and
                // an entry whose image fails to decode keeps no texture.
                Texture2D tex = new Texture2D(2, 2);
                
                    if (tex.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/adImage" + i + ".png")))
                    {                    
                        downloadedAds.ads[i].texture = tex;
                    }                
            }
           
        }
        ChangeAd();

    }

    public void ChangeAd()
    {
        // When the list is null, the image, text and packageName all stay as they were.
        if (downloadedAds.ads != null)
        {
            // The int overload of Random.Range excludes its upper bound, so rand runs from 0 to
            // Length and the extra value Length selects the built-in fallback ad. For example, 3
            // cached ads give 4 outcomes, each with a 1 in 4 chance.
            int rand = Random.Range(0, downloadedAds.ads.Length+1);
            if (rand == downloadedAds.ads.Length)
            {
                adTexture.texture = Resources.Load<Texture2D>("HappyVoxels");
                adText.text = "Happy Voxels";
                packageName = "com.belmeto.coloring.voxels";
            }
            else
            {
                adTexture.texture = downloadedAds.ads[rand].texture;
                adText.text = downloadedAds.ads[rand].name;
                packageName = downloadedAds.ads[rand].package_id;
            }
        }        
    }

    public void OnAdClicked()
    {
        FlurryAgent.Instance.logEvent(packageName + " clicked ");

        Application.OpenURL(marketUrl + packageName);
    }
}
