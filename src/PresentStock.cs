/*
 * Keeps the player's list of pending gift entries in one instance that survives scene loads, and
 * mirrors that list to indexed save keys of the form Present[i]:field. Awake keeps the first
 * instance and destroys later copies, then SetUp reads a stored count and rebuilds each entry,
 * skipping slots whose stored data is incomplete. AddPresent and DestroyPresent change the list
 * and then call SavePresent, which rewrites every slot from index 0 and stores the new count; the
 * pause and quit hooks also save. Nothing is written until SetUp has run and the tutorial has
 * ended.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PresentStock : MonoBehaviour
{
	//数を保存するのはそれぞれのプレゼントオブジェクト
	[NonSerialized]
	public bool hasPresent;

	/// <summary>
	/// Count kept under the hasPresentNum key; after each save it equals the list length.
	/// hasPresent is set from this stored count at load, not from how many entries survived the
	/// checks.
	/// </summary>
	private int _hasPresentNum;
	/// <summary>
	/// AddPresent uses this cap to limit how long the list can get.
	/// </summary>
	[SerializeField]
	const int _hasPresentMax = 99;//表示できるプレゼントの数

	private const string hasPresentCheckKey = "hasPresentNum";

	private List<PresentData> present;

	/// <summary>
	/// Stops SetUp from running twice, and stops SavePresent from writing until the stored entries
	/// have been loaded into the list.
	/// </summary>
	private bool isSetUp = false;

    private static PresentStock _instance = null;

	public static PresentStock instance
	{
		get
		{
			return _instance;
		}
	}

	public int hasPresentNum
	{
		get
		{
			return _hasPresentNum;
		}
	}

  //インスタンス作成

	private void Awake()
	{
		// Only the first instance is kept; any later copy, for example one in a scene that is
		// loaded again, destroys its own GameObject.
		if( _instance == null )
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
			SetUp();
		} else
		{
			Destroy( gameObject );
		}
	}

	private void SetUp()
	{
		if( isSetUp == false )
		{
			//データの取り出し
			_hasPresentNum = SaveData.instance.LoadInt(hasPresentCheckKey, 0);
			//持っているプレゼントの数を取り出す
			//0なら持ってないとする
			if( _hasPresentNum != 0 )
			{
				hasPresent = true;
			}

			//配列にプレゼントをぶち込む
			present = new List<PresentData>();

			// The loop runs up to the stored count, but each slot that fails a check is skipped
			// with continue, so the list can end up shorter than the count. The next save rewrites
			// the surviving entries at indices 0, 1, 2 and so on, which closes the gaps.
			for( int i = 0; i < _hasPresentNum; i++ )
			{
				// The KIND_MAX default marks a slot that has no stored kind, and such a slot is
				// dropped.
				int kind = SaveData.instance.LoadInt("Present[" + i + "]:kind", (int) PresentData.Kind.KIND_MAX);
				int reason = SaveData.instance.LoadInt("Present[" + i + "]:reason", (int) PresentData.Reason.REASON_ELSE);
				int num = SaveData.instance.LoadInt("Present[" + i + "]:presentNum", 0);
				string date = PlayerPrefs.GetString("Present[" + i + "]:presentDate", String.Empty);
				int nekoId = (int) NekoData.NekoID.MAX;
				string reasonElse = String.Empty;
				ItemDataManager.KIND itemId = ItemDataManager.KIND.ITEMMAX;

				//プレゼントの種類が存在しないときは、やめる
				if( kind == (int)PresentData.Kind.KIND_MAX)
				{
					continue;
				}

				if( kind == (int) PresentData.Kind.NEKO )
				{
					//ネコの種類を取り出す
					nekoId = SaveData.instance.LoadInt("Present[" + i + "]:nekoId", (int)NekoData.NekoID.MAX);
					// A cat entry is kept only when its stored id is one that NekoDataManager
					// reports as released; any other id, including the MAX default, is logged and
					// skipped.
					if( !NekoDataManager.instance.IsReleaseNeko((NekoData.NekoID) nekoId))
					{
						Debug.LogError("ネコの情報が不適切です");
						continue;//当たり判定ができないので、やらない
					}
				}

				// Item entries skip the reason, count and date checks in the else branch, and
				// their itemID falls back to 0 when the key is missing.
				if( kind == (int) PresentData.Kind.ITEM )
				{
					itemId = (ItemDataManager.KIND) SaveData.instance.LoadInt("Present[" + i + "]:itemID", 0);
				}
				else
				{
					//理由が理由以外/nullなら、詳しい理由を取り出す
					if( reason == (int) PresentData.Reason.REASON_ELSE )
					{
						reasonElse = SaveData.instance.LoadString("Present[" + i + "]:reasonElse", String.Empty);

						if( reasonElse == String.Empty )
						{
							Debug.LogError("理由が保存されていません");
							continue;
						}
					}

					//数が無しであれば、作られたことがないので、やらない
					if( num == 0 )
					{
						continue;
					}

					//プレゼント受け取った日付を取り出す
					//何もなければやらない
					if( date == null )
					{
						continue;
					}
				}

				PresentData content = new PresentData();
				content.kind = ( PresentData.Kind)kind;
				content.reason = ( PresentData.Reason )reason;
				content.elseReasonText = reasonElse;
				content.itemID = itemId;
				content.nekoID = ( NekoData.NekoID )nekoId;
				content.presentNum = num;
				// If the date string does not parse, TryParse leaves convertDate as
				// default(DateTime), and that value is stored.
				DateTime convertDate;
				DateTime.TryParse(date, out convertDate);
				content.presentDate = convertDate;
				present.Add(content);
			}
			
			isSetUp = true;
		}
	}

	public void DestroyPresent(int num)
	{
		// num indexes the list, so an index outside 0..Count-1 throws ArgumentOutOfRangeException
		// before anything is saved.
		present.RemoveAt(num);

		//配列が空ならば、持っていないことにする
		if( present.Count == 0 )
		{
			hasPresent = false;
		}

		SavePresent();
	}

	public void AddPresent(PresentData src)
	{
		// Example: with 99 entries, 99 + 1 > 99, so the entry at index 98, the last and oldest, is
		// removed. The new entry then goes in at index 0, so the list stays at 99 entries with the
		// newest first.
		if( present.Count + 1 > _hasPresentMax )
		{
			//一つ多い場合には、リストから一番最後のプレゼントを削除
			present.RemoveAt(_hasPresentMax - 1);
		}

		present.Insert(0, src);
		if( hasPresent == false)
		{
			hasPresent = true;
		}

		SavePresent();
		//PresentObjectMakerで、List<PresentData>から作れば済むからキーは保存しなくてよい
	}

	public void SavePresent()
	{
		// During the tutorial the list can change in memory, but it is not saved.
		if( isSetUp == true && GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			int index = 0;
			foreach( PresentData content in present )
			{
				SaveData.instance.Set("Present[" + index + "]:kind", (int)content.kind);
				if( content.kind == PresentData.Kind.NEKO )
				{
					SaveData.instance.Set("Present[" + index + "]:nekoId", (int)content.nekoID);
				}

				if( content.kind == PresentData.Kind.ITEM )
				{
					SaveData.instance.Set("Present[" + index + "]:itemID", (int)content.itemID);
				}

				//理由がその他であり、理由があるならば、セーブ
				if( content.reason == PresentData.Reason.REASON_ELSE )
				{
					// A REASON_ELSE gift with empty text has its reason key removed, so on load that
					// slot falls back to REASON_ELSE with empty text and is skipped.
					if( content.elseReasonText != String.Empty )
					{
						SaveData.instance.Set("Present[" + index + "]:reason", (int) (content.reason));
						SaveData.instance.Set("Present[" + index + "]:reasonElse", content.elseReasonText);
					}
					else
					{
						SaveData.instance.DeleteKey("Present[" + index + "]:reason");
						SaveData.instance.DeleteKey("Present[" + index + "]:reasonElse");
					}
				} else
				{
					//その他以外ならば、取り敢えずセーブで
					SaveData.instance.Set("Present[" + index + "]:reason", (int)(content.reason));
				}
				SaveData.instance.Set("Present[" + index + "]:presentNum", content.presentNum);

				// The date is written with DateTime.ToString and read back with DateTime.TryParse,
				// and both of these use the current culture.
				string strDate = content.presentDate.ToString();
				PlayerPrefs.SetString("Present[" + index + "]:presentDate", strDate);
				index++;
			}

			//データの上限数を合わせる
			_hasPresentNum = present.Count;
			// Slots at or above the new count stay in storage, but they are not read, because
			// loading stops at the stored count.
			SaveData.instance.Set(hasPresentCheckKey, _hasPresentNum);
			SaveData.instance.Save();//だだし、セーブしたタイミングで消えることに注意
		}
	}

	public List<PresentData> GetPresentList()
	{
		if( present != null)
		{
			return present;
		} else
		{
			Debug.Log("プレゼントが生成されていません");
			return null;
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if( pauseStatus == true )
		{
			//アプリが中断されたとき
			SavePresent();
		}
	}

	void OnApplicationQuit()
	{
		//アプリが終了時にセーブ
		SavePresent();

	}

	public void AllGetPresent()
	{
		// Each pass binds the first child to entry 0 and gives it. The loop keeps going for as
		// long as the PresentObjectMaker's transform still has children.
		Transform contentParent = FindObjectOfType<PresentObjectMaker>().transform;
		while( contentParent.childCount > 0 )
		{
			PresentObject content = contentParent.GetChild(0).GetComponent<PresentObject>();
			content.SetPresentData(present[0], 0);
			content.GivePresent();
		}
	}

}
