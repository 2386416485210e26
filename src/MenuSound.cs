/*
 * Marks its GameObject to survive scene loads once Start runs.
 */
using UnityEngine;

public class MenuSound : MonoBehaviour {

	void Start () {
        DontDestroyOnLoad(transform);
	}

}
