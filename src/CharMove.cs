/*
 * An empty component that Scenes.Enemy adds to each enemy.
 */
using UnityEngine;

public class CharMove : MonoBehaviour {
}
