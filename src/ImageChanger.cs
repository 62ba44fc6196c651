/*
 * Serializable containers of per-image flags, grouped into collections.
 */
using UnityEngine;

[System.Serializable]
public class NewImages
{
    public ImagesCollection[] collections;
}

[System.Serializable]
public class ImagesCollection
{
    public bool[] isNewImage;
    public bool[] isShowed;

    /// <summary>
    /// Both arrays get the same length, so one index addresses one image in each; every flag starts
    /// false.
    /// </summary>
    public ImagesCollection(int count)
    {
        isNewImage = new bool[count];
        isShowed = new bool[count];
    }
}
