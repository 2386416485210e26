/*
 * Plays a conversation of alternating name and text strings, showing each pair for three seconds,
 * then hides itself; conversationExited stops it early.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ConversationWindow : MonoBehaviour {

	public Text conversationName;
	public Text conversationText;
	private string[] conversationString;
	void Awake () {
		gameObject.SetActive (false);
	
	}
	
	public void conversationTriggered (string [] conversations) {
		conversationString = conversations;
		// Started by name so conversationExited can stop it by the same name.
		StartCoroutine ("conversationStarted");

	}
	public void conversationExited (){
		StopCoroutine ("conversationStarted");

		
	}
	IEnumerator conversationStarted (){
		// Steps two at a time and reads i+1, so the array needs an even length; e.g. six strings
		// give three pairs over about nine seconds.
		for (int i = 0; i < conversationString.Length; i+=2) {
			conversationName.text=conversationString[i];
			conversationText.text=conversationString[i+1];
		
			yield return new WaitForSeconds(3);
		}
		gameObject.SetActive (false);
	}
}
