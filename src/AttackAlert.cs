/*
 * Shows the result of a base attack when the scene starts, based on the saved "UnderAttack" state.
 * All three panels are hidden first, then at most one is shown. State 0 shows the warning, state 1
 * or 2 shows the failed defense with the pending gold, and state 3 shows the success with the
 * pending gems. States 1 to 3 delete their keys, so each result appears only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackAlert : MonoBehaviour {

	public GameObject underAttackPanel;
	public GameObject failedDefensePanel;
	public GameObject SucceedDefensePanel;
	public Text MoneyLost;
	public Text GemGained;

	void Start () {
		if(underAttackPanel)
			underAttackPanel.SetActive(false);
		if(failedDefensePanel)
			failedDefensePanel.SetActive(false);
		if(SucceedDefensePanel)
			SucceedDefensePanel.SetActive(false);
		// A missing key reads as 0 from GetInt, so HasKey is what tells state 0 apart from no
		// attack; with no key, none of the branches match.
		if (PlayerPrefs.HasKey ("UnderAttack") && PlayerPrefs.GetInt ("UnderAttack") == 0) {
			
			underAttackPanel.SetActive (true);

		}else if(PlayerPrefs.GetInt("UnderAttack")==1 ||  PlayerPrefs.GetInt("UnderAttack")==2) {
			failedDefensePanel.SetActive(true);
			MoneyLost.text=PlayerPrefs.GetInt("playerGoldPending").ToString();
			PlayerPrefs.DeleteKey("playerGoldPending");
			PlayerPrefs.DeleteKey("UnderAttack");
		} else if(PlayerPrefs.GetInt("UnderAttack")==3) {
			SucceedDefensePanel.SetActive(true);
			GemGained.text = PlayerPrefs.GetInt("playerGemPending").ToString();
			PlayerPrefs.DeleteKey("playerGemPending");
			PlayerPrefs.DeleteKey("UnderAttack");
		}
		PlayerPrefs.Save();
	}
}
