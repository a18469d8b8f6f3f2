/*
 * Abstract base for a visual theme: holds the background sprite, colours and top-layer sprite,
 * survives scene loads, and requires Movement.
 */
using UnityEngine;

public abstract class Theme : MonoBehaviour
{
	public Sprite BackgroundImage;
	public Color CorrectColor,WrongColor,AlreadyFoundColor,SixLettersColor,WordColor,
	ClosedWordBoxColor,ClosedWordTextColor,LineColor,ResultSceneFoundWordColor;

	public Sprite TopLayerSprite;
	public void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	public abstract void Movement();
	
}
