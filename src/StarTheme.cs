/*
 * A Theme whose Movement only prints a fixed debug message.
 */
using UnityEngine;

public class StarTheme : Theme
{
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	override public void Movement(){
		print("heyyo");
	}
}
