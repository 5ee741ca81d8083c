/*
 * Each frame totals the talent levels of the fire, ice and unholy trees, saves each total and
 * unlocks deeper groups of nodes as totals grow. It also enables the skill tied to nodes 0, 3 and
 * 6 of each tree once that node's saved level is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TalentTreeManager : MonoBehaviour
{
	private int PointsTalent;
	public GameObject[]            FireTree;
	public GameObject[]            IceTree;
	public GameObject[]            UnholyTree;
	public GameObject              SkillFireBall;
	public GameObject              SkillFireWall;
	public GameObject              SkillHellFire;
	public GameObject              SkillFrigitBlast;
	public GameObject              IceShard;
	public GameObject              WintersFreeze;
	public GameObject              PlagueBane;
	public GameObject              Gargoyle;
	public GameObject              ArmyOfUndead;
	public Color                   DefaultColor;

	void Start ()
	{
		PointsTalent = PlayerPrefs.GetInt ("PointsTalent");
		UIManager.Instance.SetTextTalentPoints (PointsTalent);
	}

	void Update ()
	{
		UnLockTree (FireTree, "Fire");
		UnLockTree (IceTree, "Ice");
		UnLockTree (UnholyTree, "Unholy");
		UnLockSkill (FireTree [0], SkillFireBall);
		UnLockSkill (FireTree [3], SkillFireWall);
		UnLockSkill (FireTree [6], SkillHellFire);
		UnLockSkill (IceTree [0], SkillFrigitBlast);
		UnLockSkill (IceTree [3], IceShard);
		UnLockSkill (IceTree [6], WintersFreeze);
		UnLockSkill (UnholyTree [0], PlagueBane);
		UnLockSkill (UnholyTree [3], Gargoyle);
		UnLockSkill (UnholyTree [6], ArmyOfUndead);

	}

	private void UnLockTree (GameObject[] _tree, string _nameTree)
	{
		int LevelTree = 0;
		// Each tree array must hold at least nine nodes, indices 0 to 8.
		for (int i = 0; i < 9; i++) {
			LevelTree += _tree [i].GetComponent<ClickHandler> ().LevelSkill;
		}
		if (LevelTree > 0) {
			PlayerPrefs.SetInt (_nameTree, LevelTree);
		}

		// A total of 9 or more opens nodes 3 to 5, and 14 or more opens nodes 6 to 8, by clearing
		// isLock and hiding each node's first child.
		if (LevelTree > 8) {
			for (int i = 3; i < 6; i++) {
				_tree [i].GetComponent<ClickHandler> ().isLock = false;
				_tree [i].transform.GetChild (0).gameObject.SetActive (false);
			}
		}
		if (LevelTree > 13) {
			for (int i = 6; i < 9; i++) {
				_tree [i].GetComponent<ClickHandler> ().isLock = false;
				_tree [i].transform.GetChild (0).gameObject.SetActive (false);
			}
		}
		if (LevelTree >= 26) {
			PlayerPrefs.SetString ("Achievement8", "Max out of single Spell");
		}
	}

	private void UnLockSkill (GameObject _talent, GameObject _skill)
	{
		// The talent's level is read under its GameObject name. While paused, the skill becomes
		// draggable, with its button off and the default color; otherwise dragging is disabled.
		if (PlayerPrefs.GetInt (_talent.name) > 0) {
			_skill.GetComponent<DragHandeler> ().isLock = false;
			if (UIManager.Instance.isPause == true) {
				_skill.GetComponent<DragHandeler> ().enabled = true;
				_skill.GetComponent<Button> ().enabled = false;
				_skill.GetComponent<Image> ().color = DefaultColor;                               
			} else {
				_skill.GetComponent<DragHandeler> ().enabled = false;
			}
		}
	}
}
