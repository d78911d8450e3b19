using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one cat's details on the selection screen, all read from NekoDataManager for the given ID:
/// image, name, level, experience, score and special skill. SetSelectNeko fills every field. It
/// calls one helper for the next skill level that brings an upgrade and another for progress
/// through the current level as a percentage.
/// </summary>
public class SelectNeko : MonoBehaviour {

	[SerializeField] private GameObject selectNekoImage;
	[SerializeField] private Text selectNekoName;
	[SerializeField] private Text selectNekoLv;
	[SerializeField] private ExpGauge selectNekoLvExp;
	[SerializeField] private Text selectNekoLvExpPer;
	[SerializeField] private Text selectNekoScore;
	[SerializeField] private Text selectNekoSkillLv;
	[SerializeField] private Text selectNekoSkillUp;
	[SerializeField] private Text selectNekoSkillNum;
	[SerializeField] private Text selectNekoSkillMemo;
	[SerializeField] private Text selectNekoSkillClass;
	[SerializeField] private ExpGauge exp;

	public void SetSelectNeko(NekoData.NekoID select)
	{
		NekoData neko = NekoDataManager.instance.GetNekoData (select);

		//変数一覧(NekoData取得)
		//	選択してるNekoのイメージ
		selectNekoImage.GetComponent<Image>().sprite = neko.GetNekoImage();
		// Restarts the MainNekoBallTap state at normalized time 0 on layer 0 each time a cat is
		// shown, and plays that cat's sound.
		selectNekoImage.GetComponent<Animator>().Play("MainNekoBallTap",0,0);
		AudioManager.instance.PlaySE (neko.wSoundFile);
		//	選択してるNekoの名前
		selectNekoName.text = neko.nekoName;
		//	選択してるNekoのレベル(X/50)
		//	選択してるNekoのレベルの経験値(ゲージ表示)
		//	選択してるNekoのレベルの経験値(%表示)
		//	選択してるネコの得点
		//	選択してるネコの特殊スキルレベル(X/32)
		//	選択してるネコの特殊スキルレベルアップ時Lv
		//	選択してるネコの特殊スキル発動数
		//	選択してるネコの特殊スキル解説文
		//	選択してるネコの特殊スキルのギミック(スキルにおいて複数持ちの種類)
		selectNekoLv.text = "Lv." + neko.lv + "/50";
		selectNekoLvExp.SetUp (neko);
		exp.SetUp (neko);
		SetNekoLvPer (neko);
		selectNekoScore.text = "スコア:" + neko.GetPoint ();
		selectNekoSkillLv.text = "Lv." + neko.skill.level + "/32";
		SetSkillUp (neko);
		selectNekoSkillNum.text = "発動数:" + neko.skill.GetEraseNum();
		selectNekoSkillMemo.text = neko.skillMemo;
		selectNekoSkillClass.text = neko.skill.GetSkillClass ();
		// The skill class label is hidden when the skill reports no class.
		if (selectNekoSkillClass.text == string.Empty) {
			selectNekoSkillClass.gameObject.SetActive (false);
		} else {
			selectNekoSkillClass.gameObject.SetActive (true);
		}
	}

	private void SetSkillUp(NekoData neko)
	{
		// The next threshold is the next power of two above the current level. Level 1 gives 2,
		// levels 2 to 3 give 4, 4 to 7 give 8, 8 to 15 give 16 and 16 to 31 give 32. At 32 the
		// hint is hidden.
		int nextLv = 1;
		if (neko.skill.level == 1) {
			nextLv = 2;
		} else if (neko.skill.level < 4) {
			nextLv = 4;
		} else if (neko.skill.level < 8) {
			nextLv = 8;
		} else if (neko.skill.level < 16) {
			nextLv = 16;
		} else if (neko.skill.level < 32) {
			nextLv = 32;
		} else if (neko.skill.level == 32) {
			nextLv = 32;
			selectNekoSkillUp.gameObject.SetActive (false);
			return;
		}
		selectNekoSkillUp.gameObject.SetActive (true);
		selectNekoSkillUp.text = "(Lv." + nextLv + "で能力アップ)";
	}

	private void SetNekoLvPer(NekoData neko)
	{
		// The fraction of the way from the GetNekoExpMax value to the GetNekoNextExpMax value.
		// Example: exp 150, 100 and 400 give 50/300 = 0.1666, which the int cast truncates to 166
		// and shows as 16.6%.
		float p = (float)(neko.exp - neko.GetNekoExpMax ()) / (float)(neko.GetNekoNextExpMax () - neko.GetNekoExpMax());
		int t = (int)(p * 1000);
		p = t / 10.0f;
		selectNekoLvExpPer.text = p + "%";
	}
}
