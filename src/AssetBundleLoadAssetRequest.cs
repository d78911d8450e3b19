/*
 * Loads one named asset of a given type from a downloaded bundle, polled each frame by the
 * manager's CheckLoading.
 */
using UnityEngine;
public partial class AssetBundleLoadAssetRequest : AssetBundleLoadRequestBase
{
    protected System.Type type; //データ型

    protected AssetBundleRequest request;

    protected string bundleName = string.Empty; //アセットバンドルの名前
    protected string assetName = string.Empty;  //アセットバンドル内で扱うファイル名
    protected string downloadError = string.Empty;



    public AssetBundleLoadAssetRequest(string bundleName, string assetName, System.Type type)
    {
        this.bundleName = bundleName;
        this.assetName = assetName;
        this.type = type;
    }

    /// <summary>
    /// The return value means "keep polling". It is true while the bundle is not yet available from
    /// the manager, and false once the async load has started, after which the manager drops the
    /// request from its list.
    /// </summary>
    public override bool LoadRequest()
    {
        //もし仮にリクエストが入っていたら返しゃんせ
        if (request != null)
        {
            return false;
        }

        var bundle = AssetBundleManager.instance.GetDownloadedAssetBundle(bundleName, out downloadError);

        if(bundle != null)
        {
            request = bundle.assetBundle.LoadAssetAsync(assetName, type);
            return false;
        }

        return true;
    }

    public override bool IsDone()
    {
        // A download error recorded before any load started counts as done, so a coroutine
        // yielding on this request stops waiting instead of hanging.
        if(request == null && !string.IsNullOrEmpty(downloadError))
        {
            Debug.LogError("downloadError" + downloadError);
            return true;
        }

        return request != null && request.isDone;
    }
}
