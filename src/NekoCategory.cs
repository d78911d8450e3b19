/*
 * Keeps one persistent lookup from cat categories (color, ornament, appearance and skill) to
 * NekoCategoryData entries that list cat IDs. SetUp builds the four dictionaries from the child
 * objects named color, ornaments, appearance and skill, mapping the i-th child to enum value i.
 * The getters read those dictionaries afterwards. A missing child object leaves its dictionary
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class NekoCategory : MonoBehaviour
{
    static NekoCategory _instance = null;

    public static NekoCategory instance
    {
        get
        {
            return _instance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        // Only the first instance is kept across scene loads; duplicates destroy themselves.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Unity does not serialize Dictionary fields, so these are filled only by SetUp.
    /// </summary>
    [SerializeField]
    private Dictionary<NekoColor, NekoCategoryData> categoryColorData;
    [SerializeField]
    private Dictionary<Ornaments, NekoCategoryData> categoryOrnamentsData;
    [SerializeField]
    private Dictionary<Appearance, NekoCategoryData> categoryAppearanceData;
    [SerializeField]
    private Dictionary<Skill, NekoCategoryData> categorySkillData;

    /// <summary>
    /// The last member is a count used as the loop bound in SetUp, not a real color; the same holds
    /// for ORNAMENTSMAX and APPEARANCEMAX.
    /// </summary>
    public enum NekoColor
    {
		WHITE,			// 白			0
		PINK,			// ピンク		1
		BLACK,			// 黒			2
		BLUE,			// 青			3
		YELLOW,			// 黄色			4
		GREEN,			// 緑			5
		PURPLE,			// 紫			6
		BROUN,			// 茶色			7
		RED,			// 赤			8
		COLORMAX		//色の最大値	9
	};

    public enum Ornaments
    {
 		STAR,			// 星		0
		FLOWER,			// お花		1
		RIBBON,			// リボン	2	
		BANDANA,		// バンダナ	3
		FISH,			// 魚		4
		HAT,			// 帽子		5
		ORNAMENTSMAX	// 装飾の最大個数　6
	};
    public enum Appearance
    {
		WOOLLY,         // 長毛		0
		TORA,           // 虎模様	1		
		BUCHI,          // ブチ		2
		POINTED,        // ポインテッド	3
		APPEARANCEMAX   // 外見の最大個数	4
	};
    public enum CategoryKind    // カテゴリの種類分
    {
        NEKOCOLOR,
        ORNAMENTS,
        APPEARANCE,
        SKILL
    }
    /// <summary>
    /// The START and END aliases mark inclusive ranges of skill values. The erase skills span
    /// ERASESTART 0 to ERASEEND 4, while the time, bomb, change and money ranges each hold one
    /// value (5, 6, 7, 8). SKILLMAX is 9, so SetUp reads nine skill children.
    /// </summary>
    public enum Skill   // 効果
    {
        ERASESTART,
        ERASECENTER = ERASESTART,
        ERASERANDOM,        //ランダムに消去する
        ERASEVIRTICAL,      // 縦一列消す
        ERASEHORISONTAL,    //横一列消す
        ERASETAP,           //タップしたところを消す
        ERASEEND = ERASETAP,
        TIMESTART,
        TIME = TIMESTART,   //制限時間プラス
        TIMEEND = TIMESTART,
        BUMBSTART,
        RANGEBUMB = BUMBSTART,
        BUNBEND = BUMBSTART,
        CHANGESTART,
        CHANGENEKO = CHANGESTART,
        CHANGEEND = CHANGESTART,
        MONEYSTART,
        MONEY = MONEYSTART,
        MONEYEND = MONEYSTART,
        SKILLMAX
    }

    public void SetUp()
    {
        // それぞれの該当部分を探してデータを設定する
        // 色
        Transform child = transform.Find("color");
        categoryColorData = new Dictionary<NekoColor, NekoCategoryData>();
        if (child != null)
        {
            for (int i = 0; i < (int)NekoColor.COLORMAX; ++i )
            {
                // Needs at least COLORMAX children in hierarchy order, because GetChild throws on
                // fewer; the i-th child becomes color i.
                NekoCategoryData categoryData = child.GetChild(i).GetComponent<NekoCategoryData>();
                categoryColorData.Add((NekoColor)i, categoryData);
            }
        }


        child = transform.Find("ornaments");
        categoryOrnamentsData = new Dictionary<Ornaments, NekoCategoryData>();
        if(child != null)
        {
            for (int i = 0; i < (int)Ornaments.ORNAMENTSMAX; ++i)
            {
                NekoCategoryData categoryData = child.GetChild(i).GetComponent<NekoCategoryData>();
                categoryOrnamentsData.Add((Ornaments)i, categoryData);
            }
        }

        child = transform.Find("appearance");
        categoryAppearanceData = new Dictionary<Appearance, NekoCategoryData>();
        if (child != null)
        {
            for (int i = 0; i < (int)Appearance.APPEARANCEMAX; ++i)
            {
                NekoCategoryData categoryData = child.GetChild(i).GetComponent<NekoCategoryData>();
                categoryAppearanceData.Add((Appearance)i, categoryData);
            }
        }
        child = transform.Find("skill");
        categorySkillData = new Dictionary<Skill, NekoCategoryData>();
        if (child != null)
        {
            for (int i = 0; i < (int)Skill.SKILLMAX; ++i)
            {
                // Aliased names share a value, so exactly one key is added for each distinct skill
                // value from 0 to 8.
                NekoCategoryData categoryData = child.GetChild(i).GetComponent<NekoCategoryData>();
               categorySkillData.Add((Skill)i, categoryData);
            }
        }
    }
    // カテゴリの種類から名前を調べる
    public Dictionary<NekoColor, NekoCategoryData> GetCategoryColor()
    {
        return categoryColorData;
    }
    public NekoCategoryData GetCategoryColor(NekoColor color)
    {
        // The indexer throws KeyNotFoundException when the key was not added, as happens when the
        // color child was missing.
        return categoryColorData[color];
    }
    public Dictionary<Ornaments, NekoCategoryData> GetCategoryOrnaments()
    {
        return categoryOrnamentsData;
    }
    public NekoCategoryData GetCategoryOrnaments(Ornaments ornaments)
    {
        return categoryOrnamentsData[ornaments];
    }
    public Dictionary<Appearance, NekoCategoryData> GetCategoryAppearance()
    {
        return categoryAppearanceData;
    }
    public NekoCategoryData GetCategoryAppearance(Appearance appearance)
    {
        return categoryAppearanceData[appearance];
    }

    public Dictionary<Skill, NekoCategoryData> GetCategorySkill()
    {
        return categorySkillData;
    }

    /// <summary>
    /// This GetCategoryColor overload takes a Skill and reads the skill dictionary.
    /// </summary>
    public NekoCategoryData GetCategoryColor(Skill skill)
    {
        return categorySkillData[skill];
    }
}
