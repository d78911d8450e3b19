/*
 * Base for load requests that can be yielded from a coroutine: Unity calls MoveNext each frame,
 * which returns true until IsDone, and Current is always null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//アセットバンドルのリソースファイルのロード抽象(丸投げ)クラスなのだ☆
//非ジェネリック型にIEnumarator型をぶち込んでneo_コルーチンするみたいな
public abstract class AssetBundleLoadRequestBase : IEnumerator
{
    public object Current
    {
        get
        {
            return null;
        }
    }

    //コルーチンのスポーン位置割り出し矢印みたいなやつ
    public bool MoveNext()
    {
        return !IsDone();
    }

    public void Reset() { }

    //ロードするがな
    public abstract bool LoadRequest();

    //ロードしたか確認するがな
    public abstract bool IsDone();

    //欲しいアセットファイルを欲しい形式で与えるがな
    public abstract T GetAsset<T>() where T : Object;

}
