/*
 * A MonoBehaviour whose Start and Update are empty.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
		
	}
}
