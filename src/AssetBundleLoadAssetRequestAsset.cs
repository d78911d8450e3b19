/*
 * Returns the finished load request's asset cast to T. It returns null while the request is
 * missing or still loading, and also when the asset is not a T, because of the "as" cast.
 */
using UnityEngine;

public partial class AssetBundleLoadAssetRequest
{
    //ロードが終わったアセットを欲しい型で返す、終わってなければnull
    public override T GetAsset<T>()
    {
        if (request != null && request.isDone)
        {
            return request.asset as T;
        }
        return null;
    }
}
