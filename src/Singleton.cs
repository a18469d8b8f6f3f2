/*
 * Gives a MonoBehaviour subclass a static Instance, set in the first Awake; later copies destroy
 * themselves.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour{
	
	public static T Instance;

	public void Awake(){
		if(Instance==null){
			// Instance is taken from the first object of type T found in the scene, not from this
			// object.
			Instance=FindObjectOfType(typeof(T)) as T;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
