using UnityEngine;

/// <summary>
/// A downloaded cross-promotion ad set, read from adJson&lt;version&gt;.json.
/// </summary>
[System.Serializable]
public class AdsModel
{
    public AdModel[] ads;
}

[System.Serializable]
public class AdModel
{
    public string name;
    public string package_id;
    // Not in the JSON: AdsChanger fills it from adImage<index>.png.
    public Texture2D texture;
}
