// Stand-in for the ScreenshotManager asset-store plugin, which saves a picture to the phone's
// gallery: here it writes the encoded image into persistentDataPath/gal.
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static void SaveImage(Texture2D texture, string fileName, string fileType = "jpg")
    {
        string folder = Path.Combine(Application.persistentDataPath, "gal");
        Directory.CreateDirectory(folder);
        byte[] bytes = fileType == "png" ? texture.EncodeToPNG() : texture.EncodeToJPG();
        File.WriteAllBytes(Path.Combine(folder, fileName), bytes);
    }
}
