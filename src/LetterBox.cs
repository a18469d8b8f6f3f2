/*
 * Component holding one letter, its index and a used flag that Start clears.
 */
using UnityEngine;
using TMPro;

public class LetterBox : MonoBehaviour {
    // Use this for initialization
    public bool isUsed;
    public int index;
    public string Letter;

    void Start () {
        isUsed = false;
    }
}
