/*
 * Holds the app's shared settings and helpers: mutable static fields for update and server
 * settings, file and event names, path properties built from Unity's Application folders, an MD5
 * file hash, prefab instantiation under a parent, base64-to-texture decoding and the current
 * language. The path properties read the static fields on every call, so changing gamename or
 * WebUrl at runtime changes every path built afterwards. Nothing needs to be initialised first,
 * since each member works on its own.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class AppConst {
    public static bool UpdateMode = true;            //更新模式
    public static string gamename = "gamename";
    public static string ServerUrl = "http://192.168.199.11";       //测试更新服务器地址
    public static string ServerPort = "63000";                       //测试更新端口
    public static string extname = ".ab";
    public static string WebUrl = "http://203.0.113.40:8118/myday/"; //测试更新地址

    public static string PatternPath = "patt/";
    public static string FishPath = "fish/";

    public const int NOAD_MONETARY = 6;
    public const int MAXBALLNUM = 99999;
    public const int LOGIN_TIME_INTERVAL = 3;//登陆时间间隔

    public const string UPDATE_MESSAGE = "UpdateMessage";
    public const string UPDATE_EXTRACT = "UpdateExtract";               //过滤更新列表事件
    public const string UPDATE_DOWNLOAD = "UpdateDownload";             //下载更新事件
    public const string UPDATE_PROGRESS = "UpdateProgress";             //进度条更新事件
    public const string ResFile = "file.txt";
    public const string AssetDirname = "StreamingAssets";
    public const string ContentItemFile = "contentprefab";


    /// <summary>
    /// The persistent data folder plus a gamename subfolder, ending in "/", so callers can append
    /// file names directly; with gamename "gamename" this gives
    /// "&lt;persistentDataPath&gt;/gamename/".
    /// </summary>
    public static string DataPath {
        get {
            return Application.persistentDataPath + "/" + gamename + "/";
        }
    }

    /// <summary>
    /// A jar URL into the assets folder inside the package at Application.dataPath, in the form
    /// used to read Android streaming assets.
    /// </summary>
    public static string StreamAssetsWWWPath {
        get {
            return "jar:file:///" + Application.dataPath + "!/assets/";
        }
    }

    public static string AppContentPath() {
        return Application.streamingAssetsPath + "/";
    }

    /// <summary>
    /// The editor and mobile or console players all get the persistent DataPath as a file URL; any
    /// other player reads from the streaming assets folder instead.
    /// </summary>
    public static string GetRelativePath() {
        if (Application.isEditor)
            return "file:///" + DataPath;
        else if (Application.isMobilePlatform || Application.isConsolePlatform)  //平台判断
            return "file:///" + DataPath;
        return "file://" + Application.streamingAssetsPath + "/";
    }

    /// <summary>
    /// Hashes the whole file through a stream and writes each of the 16 digest bytes as two hex
    /// characters, giving a 32-character string; any failure is rethrown as a plain Exception whose
    /// message carries the original one.
    /// </summary>
    public static string md5file(string file) {
        try {
            FileStream fs = new FileStream(file, FileMode.Open);
            System.Security.Cryptography.MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(fs);
            fs.Close();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++) {
                // "x2" gives lowercase and zero-pads, so byte 0x0A becomes "0a" rather than "a".
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (Exception ex) {
            throw new Exception("md5file() fail, error:" + ex.Message);
        }
    }

    /// <summary>
    /// Clones itemO and resets the local transform after parenting, so the copy sits at the
    /// parent's origin with no rotation and unit scale, whatever its world placement was.
    /// </summary>
    public static GameObject CreateObject(Transform parentT, GameObject itemO)
    {
        GameObject go = GameObject.Instantiate(itemO);
        var t = go.transform;
        t.SetParent(parentT);
        t.localPosition = Vector3.zero;
        t.localEulerAngles = Vector3.zero;
        t.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// Only the iPhone player gets the ios folder; every other platform, the editor included, gets
    /// android; with WebUrl "X/" this gives "X/ios/StreamingAssets/".
    /// </summary>
    public static string Url {
        get {
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return string.Format("{0}ios/{1}/", WebUrl, AssetDirname);
            }
            else {
                return string.Format("{0}android/{1}/", WebUrl, AssetDirname);
            }
        }
    }

    public static string PhotoName = "photo";

    /// <summary>
    /// A fixed file name in persistent data, so each save overwrites the last photo.
    /// </summary>
    public static string PhotoPath {
        get {
            return Path.Combine(Application.persistentDataPath, "photo.png");
        }
    }

    public static string AppPhotoPath {
        get {
            return Path.Combine(Application.persistentDataPath, "app.png");
        }
    }

    //将base64转为Texture2D
    public static Texture2D Base64StringToTexture2D(string base64) {
        // The 4x4 size is only a placeholder, because LoadImage resizes the texture to the decoded
        // image; on bad input the error is logged and the blank texture is still returned, so the
        // result is never null.
        Texture2D texture2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        try {
            var bytes = Convert.FromBase64String(base64);
            texture2D.LoadImage(bytes);
        }
        catch (Exception e) {
            Debug.LogError(e.Message);
        }
        return texture2D;
    }

    public static SystemLanguage language = SystemLanguage.Unknown;
    /// <summary>
    /// Replaces Unknown with Chinese on first read and stores it, so callers never see Unknown;
    /// assigning language directly overrides this.
    /// </summary>
    public static SystemLanguage CurLanguage {
        get {
            if (language == SystemLanguage.Unknown)
                language = SystemLanguage.Chinese;
            return language;
        }
    }
}
