/*
 * Caches downloaded banner textures under their URL, and loads textures bundled in Resources.
 * Saving, loading and existence checks each switch on type, which is set to STORAGE and not
 * changed here. STORAGE stores image files under persistentDataPath/banners, named after the URL.
 * PLAY_PREFS splits a Base64 copy of the image across numbered PlayerPrefs strings, and SERIAL
 * stores and finds nothing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;


public class SavedTexture
{
    public string texture;
    public int width;
    public int height;

    public SavedTexture()
    {
    }
}

public static class SaveManager
{
    /// <summary>
    /// Longest chunk, in characters, that one PlayerPrefs string holds on the PLAY_PREFS path.
    /// </summary>
    private const int MAX_LENGHT_FILE = 500000;
    private static TYPE_SAVE type = TYPE_SAVE.STORAGE;

    public static Texture2D loadTextureInResources(string pathLoad)
    {
        Texture2D objTextureHandler = (Texture2D)Resources.Load(pathLoad, typeof(Texture2D));

        if (objTextureHandler != null)
        {
            return objTextureHandler;
        }
        else
        {
            Debug.LogError("Texture " + pathLoad + " is no exist");
        }

        return null;
    }

    public static void saveTextureInCache(Texture2D texture, string saveAs)
    {
        switch (type)
        {
            case TYPE_SAVE.STORAGE:
                saveFileStorage(texture, saveAs);
                break;
            case TYPE_SAVE.PLAY_PREFS:
                saveFilePlayPrefs(texture, saveAs);
                break;
            case TYPE_SAVE.SERIAL:
                saveFileSerial(texture, saveAs);
                break;
        }
    }

    public static Texture2D loadTextureFromCache(string urlImage)
    {
        Debug.Log("Load Texture " + urlImage);
        switch (type)
        {
            case TYPE_SAVE.STORAGE:
                return loadFileStorage(urlImage);
            case TYPE_SAVE.PLAY_PREFS:
                return loadFilePlayPrefs(urlImage);
            case TYPE_SAVE.SERIAL:
                return loadFileSerial(urlImage);
        }
        return null;
    }

    public static bool isTextureFromCache(string urlImage)
    {
        switch (type)
        {
            case TYPE_SAVE.STORAGE:
                return isTextureExistsStorage(urlImage);
            case TYPE_SAVE.PLAY_PREFS:
                return isTextureExistsPlayPrefs(urlImage);
            case TYPE_SAVE.SERIAL:
                return isTextureSerial(urlImage);
        }
        return false;
    }
    
    private static void saveFileStorage(Texture2D texture, string saveFileName)
    {
        Directory.CreateDirectory(Application.persistentDataPath + "/banners/");
        // The URL's last three characters pick the encoder: "png" gives PNG, anything else JPG.
        File.WriteAllBytes(Application.persistentDataPath + "/banners/" + createName(saveFileName), getTypeImage(saveFileName) == "png" ? texture.EncodeToPNG() : texture.EncodeToJPG());
    }

    private static Texture2D loadFileStorage(string loadFileName)
    {
        if (!isTextureExistsStorage(loadFileName))
            return null;
        // The 2×2 size is only a start; LoadImage resizes the texture to the decoded image.
        Texture2D tex = new Texture2D(2, 2);
        tex.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/banners/" + createName(loadFileName)));
        return tex;
    }

    private static bool isTextureExistsStorage(string loadFileName)
    {
        return File.Exists(Application.persistentDataPath + "/banners/" + createName(loadFileName));
    }

    private static void saveFileSerial(SavedTexture data, string saveFileName)
    {
        Debug.Log(Application.persistentDataPath + "/banners/");
    }

    private static void saveFileSerial(Texture2D texture, string saveFileName)
    {

    }

    private static Texture2D loadFileSerial(string loadFileName)
    {
        return null;
    }

    private static bool isTextureSerial(string fileName)
    {
        return false;
    }



    private static void saveFilePlayPrefs(Texture2D texture, string saveFileName)
    {
        string pngTexture = convertTextureToString(texture, getTypeImage(saveFileName));
        // n = length / chunk + 1. For example, 1,200,000 characters gives n = 3: keys name0 and
        // name1 hold 500,000 each and name2 holds the last 200,000. An exact multiple such as
        // 1,000,000 also gives n = 3, with an empty last chunk.
        int n = pngTexture.Length / MAX_LENGHT_FILE + 1;
        int position = 0;
        for (int i = 0; i < n; i++)
        {
            if (i + 1 != n)
            {
                PlayerPrefs.SetString(saveFileName + i, pngTexture.Substring(position, MAX_LENGHT_FILE));

            }
            else
            {
                PlayerPrefs.SetString(saveFileName + i, pngTexture.Substring(position));
            }
            position += MAX_LENGHT_FILE;
        }

        // The chunk count is written after the chunks, and its key is what
        // isTextureExistsPlayPrefs checks.
        PlayerPrefs.SetInt(saveFileName + "_n", n);
        PlayerPrefs.SetInt(saveFileName + "_w", texture.width);
        PlayerPrefs.SetInt(saveFileName + "_h", texture.height);
    }

    private static Texture2D loadFilePlayPrefs(string loadFileName)
    {
        string texture = string.Empty;
        int count = PlayerPrefs.GetInt(loadFileName + "_n");

        for (int i = 0; i < count; i++)
        {
            // The chunks are joined in key order 0 to count-1 to rebuild the Base64 text.
            texture += PlayerPrefs.GetString(loadFileName + i);
        }

        int width = PlayerPrefs.GetInt(loadFileName + "_w");
        int height = PlayerPrefs.GetInt(loadFileName + "_h");
        Texture2D result = convertStringToTexture(texture, width, height);

        return result;
    }

    private static bool isTextureExistsPlayPrefs(string fileName)
    {
        return PlayerPrefs.HasKey(fileName + "_n");
    }

    private static string convertTextureToString(Texture2D texture, string typeImage)
    {
        byte[] data;
        if (typeImage == "png")
        {
            data = texture.EncodeToPNG();
        }
        else
        {
            data = texture.EncodeToJPG();
        }

        string convDataStr = Convert.ToBase64String(data);

        return convDataStr;
    }

    private static Texture2D convertStringToTexture(string texture, int width, int height)
    {
        byte[] data = Convert.FromBase64String(texture);

        // width and height only size the initial texture; LoadImage replaces them with the image's
        // own size.
        Texture2D tex = new Texture2D(width, height);
        tex.LoadImage(data);

        return tex;
    }
    //========================================Util========================================//

    private static string createName(string path)
    {
        path = path.Replace("/", "_");
        path = path.Replace(":", "_");
        path = path.Replace(".", "_");

        return path;
    }

    private static string getTypeImage(string imageName)
    {
        // The last three characters are the type: "x.png" gives "png". Names shorter than three
        // characters throw.
        string type = imageName.Substring(imageName.Length - 3);
        return type;
    }
}
