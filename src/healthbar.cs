/*
 * An empty component on the HealthBar child of each Scenes.Enemy.
 */
using UnityEngine;

public class healthbar : MonoBehaviour {
}
