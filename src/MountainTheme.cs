using UnityEngine;

/// <summary>
/// Theme whose Movement only prints a debug line.
/// </summary>
public class MountainTheme : Theme {
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }
    
    public override void Movement()
    {
        print("heyyo");
    }
}
