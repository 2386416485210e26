/*
 * Calls PlayerDie on the game setting when any collider tagged Enemy enters this trigger.
 */
using UnityEngine;

public class TownHall : MonoBehaviour
{

	public GameSetting gameSetting;

	void OnTriggerEnter(Collider other)
	{

		if (other.tag == "Enemy") {
			gameSetting.PlayerDie ();
		
		}
	}
}
