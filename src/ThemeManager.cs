using UnityEngine;

/// <summary>
/// Holds the scene's themes and the active one; survives scene loads.
/// </summary>
public class ThemeManager : Singleton<ThemeManager>
{
    public Theme[] Themes;
    public Theme ActiveTheme;

    private void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public void PickRandomTheme()
    {
        ActiveTheme = Themes[Random.Range(0, Themes.Length)];
    }
}
