/*
 * Loads images stored as raw bytes in TextAssets under Unity's Resources folder and turns them
 * into textures or sprites; the three constants are folder prefixes for slideshow images.
 */
using System.IO;
using UnityEngine;

public static class Resource
{
    public const string PathLocation = "Slideshows/Location/";
    public const string PathFacts = "Slideshows/Facts/";
    public const string PathCollection = "Slideshows/Collection/";

    public static Sprite ImageBytesToSprite(string pathInResourcesFolder)
    {
        var texture2D = ImageBytesToTexture(pathInResourcesFolder);
        // The sprite covers the whole texture, is pivoted at its centre, and uses 100 pixels per
        // unit.
        return Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f), 100);
    }

    public static Texture2D ImageBytesToTexture(string pathInResourcesFolder)
    {
        var textAsset = Resources.Load<TextAsset>(pathInResourcesFolder);
        // The 0×0 size is only initial; LoadImage resizes the texture to the decoded image.
        var rtnTexture2D = new Texture2D(0, 0);
        rtnTexture2D.LoadImage(textAsset.bytes);
        rtnTexture2D.wrapMode = TextureWrapMode.Clamp;
        return rtnTexture2D;
    }
}
