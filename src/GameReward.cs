/*
 * Creates a random reward: the constructor picks Coin or Hint with equal odds, then sets a random
 * amount and a matching name from that type.
 */
using UnityEngine;
using System;

public class GameReward {
    public enum GameRewardType
    {
        Coin,
        Hint
    };

    GameRewardType Type;
    public string Name;
    public int Amount;

    public GameReward()
    {

        // Type must be set first, because GenerateAmount and GenerateName both branch on it.
        var values = Enum.GetValues(typeof(GameRewardType));
        // With int arguments Random.Range excludes the maximum, so the index is 0 or 1.
        int random = UnityEngine.Random.Range(0, values.Length);
        Type = (GameRewardType) values.GetValue(random);

        this.GenerateAmount();
        this.GenerateName();
    }

    private void GenerateAmount()
    {
        this.Amount = 0;

        if (Type == GameRewardType.Coin)
        {
            // The float range includes both ends, so coins span 500 to 1500; for example 0.73
            // gives 500 + 365 = 865.
            float randomFloat = UnityEngine.Random.Range(0f, 2f);
            this.Amount = 500 + ((int) (randomFloat * 500f));
        }

        else if (Type == GameRewardType.Hint)
        {
            // Gives 1, 2 or 3 hints, since 4 is excluded.
            int random = UnityEngine.Random.Range(1, 4);
            this.Amount = random;
        }
    }

    private void GenerateName()
    {
        this.Name = string.Empty;

        if (Type == GameRewardType.Coin)
        {
            this.Name = "Coin";
        }

        else if (Type == GameRewardType.Hint)
        {
            this.Name = "Hint";
        }
    }
}
