/*
 * Variant of the asset request that stores its loaded result as the manager's AssetBundleManifest
 * once the async load finishes. It returns true to stay in the manager's list until then.
 */
using UnityEngine;

public class AssetBundleLoadManifestRequest : AssetBundleLoadAssetRequest
{
    public AssetBundleLoadManifestRequest(string bundleName, string assetName, System.Type type)
        : base(bundleName, assetName, type){ }

    public override bool LoadRequest()
    {
        base.LoadRequest();

        //リクエストしたものが死してなかったら・・・リクエスト
        if (request != null && request.isDone)
        {
            AssetBundleManager.instance.assetBundleManifest = GetAsset<AssetBundleManifest>();
            if(AssetBundleManager.instance.assetBundleManifest != null)
            {
                Debug.Log("AssetBundleManifetstのロードに成功しました");
            }
            return false;
        }

        return true;
    }


}
