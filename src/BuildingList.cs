/*
 * Holds building prefabs; each slot's saved building index selects one.
 */
using UnityEngine;

public class BuildingList : MonoBehaviour {

public GameObject []Buildings;

}
