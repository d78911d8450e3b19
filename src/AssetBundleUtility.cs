using UnityEngine;

public static class AssetBundleUtility
{
    /// <summary>
    /// StreamingAssetsの中のプラットフォームのフォルダ
    /// </summary>
    public static string GetDownloadPath()
    {
        // The platform folder is fixed to Android. The trailing slash lets a bundle name be
        // appended directly.
        return "file://" + Application.streamingAssetsPath + "/Android/";
    }
}
