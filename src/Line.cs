using UnityEngine;

/// <summary>
/// Line between two letter tiles; -1 marks an unset end.
/// </summary>
public class Line : MonoBehaviour
{
    // Use this for initialization
    public int startIndex = -1;
    public int endIndex = -1;
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }
}
