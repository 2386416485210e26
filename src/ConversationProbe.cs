/*
 * Starts a conversation when the player enters the trigger and stops it on exit. The lines come
 * from levelConversation at the saved GameLevel; underAttackConverse replaces them whenever an
 * "UnderAttack" key exists.
 */
using UnityEngine;

public class ConversationProbe : MonoBehaviour {

	public GameObject conversationWindow;
	public Conversations [] levelConversation;
	public string[] underAttackConverse;
	private string[]  selectedConverse;

	
	void CheckLevel(){
		int level = PlayerPrefs.GetInt ("GameLevel");
		// Needs an entry for every reachable GameLevel, since it is read even when the attack
		// lines replace it.
		selectedConverse = levelConversation [level].converse;
		if (PlayerPrefs.HasKey ("UnderAttack")) {
			selectedConverse =underAttackConverse;		
		}

	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			conversationWindow.SetActive(true);
			CheckLevel();
			
			conversationWindow.GetComponent<ConversationWindow> ().conversationTriggered (selectedConverse);

			
		}
	}
	
	void OnTriggerExit (Collider other){
		if (other.tag == "Player") {
			conversationWindow.GetComponent<ConversationWindow>().conversationExited();
			conversationWindow.gameObject.SetActive(false);
			
			
		}
	}
}
/// <summary>
/// One conversation as alternating speaker names and lines, the order ConversationWindow reads.
/// </summary>
[System.Serializable]
public class Conversations{
	public string[] converse;
}
