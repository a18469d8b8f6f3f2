using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh player for each test: no objects, no saved preferences, English, a fixed random seed.
/// The first round is then always the tutorial puzzle ENWords/word33, whose seed is ADJUST.
/// Fails the test when the game threw anywhere or a command missed.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    /// <summary>What the commands answered: a missed click or drag lands here.</summary>
    private readonly StringWriter Output = new StringWriter();

    protected PlayerTest() => NewPlayer();

    /// <summary>Starts again as a fresh player, with the same random seed.</summary>
    protected static void NewPlayer()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json"));
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        LanguageManager.SetEnglishLanguage();
        Scenes.Register();
    }

    protected static GameController Game => GameController.Instance;

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command, Output);
    }

    /// <summary>What the analytics stand-ins print while the commands run.</summary>
    protected string Printed(params string[] commands)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    protected static string Show()
    {
        var screen = new StringWriter();
        Program.Run("show", screen);
        return screen.ToString();
    }

    protected static void OpenMainMenu()
    {
        SceneManager.LoadScene("MainMenuScene");
        PlayerLoop.RunFrame();
        PlayerLoop.RunFrame();
    }

    /// <summary>From the main menu: the tip, the countdown, and the puzzle laid out.</summary>
    protected void StartRound() => Run("click StartButton", "wait 8");

    /// <summary>Presses on the first tile and moves over the others, a frame each, without letting go.</summary>
    protected static void Press(params string[] letters)
    {
        foreach (string letter in letters)
        {
            GameObject tile = Game.boxArr.First(b => b.GetComponent<LetterBox>().Letter == letter && !Game.usedLetters.Contains(b));
            Input.SetMouse(Camera.main.WorldToScreenPoint(tile.transform.position), true);
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>Lets go for one frame: the word's feedback is still showing.</summary>
    protected static void Release()
    {
        Input.SetMouse(Input.mousePosition, false);
        PlayerLoop.RunFrame();
    }

    public void Dispose()
    {
        Assert.Empty(PlayerLoop.Exceptions);
        Assert.Equal(string.Empty, Output.ToString());
    }
}
