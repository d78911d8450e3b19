/*
 * Holds one cat's fixed settings and its saved progress: whether it is usable, its level,
 * experience and skill level. LoadNekoData reads progress from SaveData under keys made of saveKey
 * plus Use, Lv, Exp or SkillLv; AddExp, NekoSkillLvUp, SaveNekoData and TutorialInit write them
 * back. Awake must run before these methods, since they use the NekoSkill component it fetches.
 * Level thresholds grow triangularly in steps of baseExp, and GetPoint scales the cat's points
 * linearly with level.
 */
using UnityEngine;

//各猫のデータのクラス
public class NekoData : MonoBehaviour
{
    //ネコの種類
    public enum NekoID
    {
        ID_NEKO1, //茶色タブ猫
        ID_NEKO2, //ブチ猫
        ID_NEKO3, //にゃんたま
        ID_NEKO4, //ニヤトロン
        ID_NEKO5, //シャチねこ
        ID_NEKO6, //三毛猫
        ID_NEKO7, //金箔猫
        ID_NEKO8, //黒白猫
        ID_NEKO9, //マフマフ猫
        ID_NEKO10, //サビ猫
        ID_NEKO11, //虹猫
        ID_NEKO12, //ぴんくん
        ID_NEKO13, //グレーニャ
        ID_NEKO14, //ブラウニャ
        ID_NEKO15, //サバ猫
        ID_NEKO16, //トラ猫
        ID_NEKO17, //ぶちくん
        ID_NEKO18, //フチ猫
        ID_NEKO19, //しっぽ丸
        /// <summary>
        /// ID_ALL and MAX follow the real cats; NEKOROBE and NEKOROBE_B alias the first and ninth
        /// IDs to bound a range.
        /// </summary>
        ID_ALL,
        MAX,
        NEKOROBE = ID_NEKO1,    //ラウンドを埋める基本ネコの最初
        NEKOROBE_B = ID_NEKO9,  //ラウンドを埋める基本ネコの最後
    };

    
    [SerializeField]
    private NekoID _id;
    public NekoID id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    [SerializeField]
    private string _wSoundFile;
    public string wSoundFile
    {
        get
        {
            return _wSoundFile;
        }
        set
        {
            _wSoundFile = value;
        }
    }

    [SerializeField]
    private bool _canUse;
    public bool canUse
    {
        get
        {
            return _canUse;
        }
        set
        {
            _canUse = value;
        }
    }

    [SerializeField]
    private string _assetBundleName;

    public string assetBundleName
    {
        get
        {
            return _assetBundleName;
        }
        set
        {
            _assetBundleName = value;
        }
    }

    [SerializeField]
    private string _nekoName;
    public string nekoName
    {
        get
        {
            return _nekoName;
        }
    }

    [SerializeField]
    private string _image;
    public string image
    {
        get
        {
            return _image;
        }
    }

    [SerializeField]
    private string _imageNone;
    public string imageNone
    {
        get
        {
            return _imageNone;
        }
    }

    [SerializeField]
    private AnimatorClipInfo _animationController;
    public AnimatorClipInfo animationController
    {
        get
        {
            return _animationController;
        }
    }

    [SerializeField]
    private string _saveKey;
    public string saveKey
    {
        get
        {
            return _saveKey;
        }
	}

	[SerializeField]
	private int _lv = 1;
    public int lv
    {
        get
        {
            return _lv;
        }
        set
        {
            _lv = value;
        }
    }
	[SerializeField]
	private int _maxLv = 1;
    public int maxLv
    {
        get
        {
            return _maxLv;
        }
        set
        {
            _maxLv = value;
        }
    }
	/// <summary>
	/// The experience unit; every level threshold is a multiple of it.
	/// </summary>
	[SerializeField]
	private int baseExp = 100;
	/// <summary>
	/// Cumulative experience, not reduced on level up.
	/// </summary>
	private int _exp;
    public int exp
    {
        get
        {
            return _exp;
        }
        set
        {
            _exp = value;
        }
    }
    
    [SerializeField]
    private NekoSkill _skill;
    public NekoSkill skill
    {
        get
        {
            return _skill;
        }
    }

    [SerializeField]
    public string skillMemo;
    [SerializeField]
    private int point;
    [SerializeField]
    private int pointUp;
    [SerializeField]
    private NekoCategory.NekoColor _color;
    public NekoCategory.NekoColor color
    {
        get
        {
            return _color;
        }
    }
    [SerializeField]
    private NekoCategory.Ornaments[] _ornaments;
    public NekoCategory.Ornaments[] ornaments
    {
        get
        {
            return _ornaments;
        }
    }
    [SerializeField]
    private NekoCategory.Appearance[] _appearance;
    public NekoCategory.Appearance[] appearance
    {
        get
        {
            return _appearance;
        }
    }
    [SerializeField]
    private NekoCategory.Skill _skillCategory;
    public NekoCategory.Skill skillCategory
    {
        get
        {
            return _skillCategory;
        }
    }

    private void Awake()
    {
        _skill = gameObject.GetComponent<NekoSkill>();
    }

    public void LoadNekoData()
    {
        // A stored 1 unlocks the cat; any other value leaves canUse as it is rather than clearing
        // it.
        string key = _saveKey + "Use";
        int loadInt = SaveData.instance.LoadInt(key, 0);
        if(loadInt == 1)
        {
            _canUse = true;
        }
        
        key = _saveKey + "Lv";
        // Defaults for missing keys are level 1, experience 0 and skill level 1.
        _lv = SaveData.instance.LoadInt(key, 1);

        key = _saveKey + "Exp";
        _exp = SaveData.instance.LoadInt(key, 0);
        key = _saveKey + "SkillLv";
        _skill.level = SaveData.instance.LoadInt(key, 1);

    }
    public bool AddExp(int add)
    {
        // At max level, experience is not added and false is returned.
        if(lv == maxLv)
        {
            return false;
        }
        _exp += add;
        string key;
        // Returns true only when at least one level is gained; level and experience are then both
        // saved.
        if (_exp >= GetNekoNextExpMax())
        {
            GetNekoLevel();
            key = _saveKey + "Exp";
            SaveData.instance.Save(key, _exp);
            key = _saveKey + "Lv";
            SaveData.instance.Save(key, _lv);
            return true;
        }
        else
        {
            key = _saveKey + "Exp";
            SaveData.instance.Save(key, _exp);
        }
        return false;

    }
	public void GetNekoLevel()
	{
		// Can raise several levels at once, stopping at maxLv or at the first unmet threshold.
		// Example with baseExp 100: lv 1 with exp 350 passes 100 and 300 and stops at lv 3, whose
		// next threshold is 600.
		for (int i = _lv; i < _maxLv; ++i)
		{
			if(_exp < GetNekoNextExpMax())
			{
				break;
			}
			++_lv;
		}
	}

	public int GetNekoExpMax()
	{
		int exp = 0;
		if(_lv == 1)
		{
			return exp;
		}
		// Total experience needed to reach the current level is baseExp times lv(lv-1)/2, which is
		// always a whole number. Example: lv 3 gives 2 * 1.5 = 3, so 300 with baseExp 100.
		exp = (int)((_lv - 1) * (_lv / 2.0f));
		return exp * baseExp;
	}
	public int GetNekoNextExpMax()
	{
		int nowExp = GetNekoExpMax();
		// The next level's threshold adds lv * baseExp; lv 3 needs 300 + 300 = 600 in total.
		return nowExp + _lv * baseExp;
	}
	public void NekoSkillLvUp(int num)
    {
		// Zero or negative counts do nothing.
		if(num <= 0)
		{
			return;
		}
        // On a locked cat the first unit unlocks it instead of raising the skill; example: 3 on a
        // locked cat unlocks it and passes 2 to SkillLvUp.
        if(!_canUse)
        {
            _canUse = true;
            --num;
        }
        // The skill level is saved only when SkillLvUp reports true.
        if (_skill.SkillLvUp(num))
        {
            string key = _saveKey + "SkillLv";
            SaveData.instance.Save(key, _skill.level);
        }
    }
    public int GetPoint()
    {
        // Example: point 10, pointUp 2 and lv 4 give 10 + 3 * 2 = 16.
        return point + (lv - 1) * pointUp;
    }
    // 猫の画像を取得する
    public Sprite GetNekoImage()
    {
        // Returns null when the bundle name or the image name is empty.
        if(assetBundleName != string.Empty && _image != string.Empty)
        {
            return (Sprite)AssetBundleManager.instance.LoadAsset(assetBundleName, _image);
        }
        return null;
    }
    // 猫の画像を取得する
    public Sprite GetNekoNoneImage()
    {
        // The guard tests _image, the same test as in GetNekoImage, and then loads the _imageNone
        // asset.
        if (assetBundleName != string.Empty && _image != string.Empty)
        {
            return (Sprite)AssetBundleManager.instance.LoadAsset(assetBundleName, _imageNone);
        }
        return null;
    }

    public void SaveNekoData()
    {
        // Writes all four progress keys with Set, then makes one Save call.
        string key = _saveKey + "Use";
        if(_canUse)
        {
            SaveData.instance.Set(key, 1);
        }
        else
        {
            SaveData.instance.Set(key, 0);
        }

        key = _saveKey + "Lv";
        SaveData.instance.Set(key, _lv);

        key = _saveKey + "Exp";
        SaveData.instance.Set(key, _exp);

        key = _saveKey + "SkillLv";
        SaveData.instance.Set(key, _skill.level);
        SaveData.instance.Save();
    }

    /// <summary>
    /// Resets the cat to locked, level 1, no experience and skill level 1, both in memory and in
    /// storage.
    /// </summary>
    public void TutorialInit()
    {
        string key = _saveKey + "Use";
        _canUse = false;
        SaveData.instance.Set(key, 0);

        _lv = 1;
        key = _saveKey + "Lv";
        SaveData.instance.Set(key, _lv);

        _exp = 0;
        key = _saveKey + "Exp";
        SaveData.instance.Set(key, _exp);

        _skill.level = 1;
        key = _saveKey + "SkillLv";
        SaveData.instance.Set(key, _skill.level);
        SaveData.instance.Save();
    }
}
