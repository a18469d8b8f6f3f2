/*
 * Loads every numbered puzzle file of the English and Turkish folders through
 * GameController.GetAllWords and checks its word lists against the file's six-letter seed. It then
 * plays the tutorial round in each language to check the finger's path, the word's score and the
 * bots' names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : PlayerTest
{
    [Theory]
    [InlineData("ENWords", 2703)]
    [InlineData("TRWords", 2202)]
    public void EveryPuzzleLoadsAndAllItsWordsAreMadeOfItsSixLetters(string folder, int count)
    {
        var game = new GameObject("GameController").AddComponent<GameController>();
        var letters = new HashSet<char>();
        for (int n = 0; n < count; n++)
        {
            // The table is rebuilt for each file, with a case-insensitive comparer and empty lists
            // under keys 6 to 2, so each file's words are checked alone.
            game.AllWords = new Dictionary<string, List<string>>(StringComparer.InvariantCultureIgnoreCase);
            foreach (string length in new[] { "6", "5", "4", "3", "2" }) game.AllWords.Add(length, new List<string>());
            game.GetAllWords(Resources.Load<TextAsset>(folder + "/word" + n));

            // The seed is the first six-letter word. A word may use each letter no more often than
            // the seed holds it; with seed ADJUST, a word needing two Ds fails.
            string seed = game.AllWords["6"][0];
            foreach (string word in game.AllWords.Values.SelectMany(w => w))
            {
                Assert.True(game.IsValid(word));
                Assert.All(word.GroupBy(c => c), g => Assert.True(g.Count() <= seed.Count(c => c == g.Key), folder + n + " " + word));
            }
            letters.UnionWith(seed);
        }
        Assert.All(letters, c => Assert.True(char.IsUpper(c)));
        Assert.Equal(folder == "TRWords", letters.Contains('İ') && letters.Contains('I') && letters.Contains('Ş'));
    }

    [Theory]
    [InlineData(LanguageManager.Language.English, "DUST")]
    [InlineData(LanguageManager.Language.Turkish, "KALE")]
    public void TheTutorialFingerTracesItsWordWhichScoresAndTheBotsAreNamedFromTheFile(LanguageManager.Language language, string word)
    {
        LanguageManager.GameLanguage = language;
        OpenMainMenu();
        StartRound();

        string traced = string.Empty;
        // Samples the finger for 240 frames. A tile counts as under it when the x plus y distance
        // is below 0.5. A letter is appended only when it differs from the last one, and an empty
        // letter always matches EndsWith, so gaps add nothing.
        for (int frame = 0; frame < 240; frame++)
        {
            Vector3 finger = Game.TutorialFinger.transform.position;
            var under = Game.boxArr.FirstOrDefault(b => Math.Abs(b.transform.position.x - finger.x) + Math.Abs(b.transform.position.y - finger.y) < 0.5f);
            string letter = under == null ? string.Empty : under.GetComponent<LetterBox>().Letter;
            if (!traced.EndsWith(letter)) traced += letter;
            PlayerLoop.RunFrame();
        }
        // Appending the first letter requires the finger to go back to the start after the last
        // tile, for example DUSTD.
        Assert.Contains(word + word[0], traced);

        Run("drag " + string.Join(" ", word.ToCharArray()));
        // Score tag 4 is the player's, and a four-letter word adds 4.
        Assert.Equal(4, Game.ScoreTags[4].Score);
        Assert.False(Game.TutorialFinger.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialPlayed"));

        // Bot names are the first space-separated field of each line of the file, and each of the
        // first four tags must carry one of them.
        var names = Resources.Load<TextAsset>("nicknamewithpower").text.Split('\n').Select(l => l.Split(' ')[0]);
        Assert.All(Game.ScoreTags.Take(4), tag => Assert.Contains(tag.NameText.text, names));
    }
}
