/*
 * Button handlers that forward clicks to the shared GameController's HarfleriTopla or newLetters,
 * ignoring them once its gameOver flag is set.
 */
using UnityEngine;

public class HarfTopla : MonoBehaviour
{
    public void whenClick()
    {
        if (!Singleton<GameController>.Instance.gameOver) {
            Singleton<GameController>.Instance.HarfleriTopla();
        }
    
    }

    public void whenClick2()
    {
        if (!Singleton<GameController>.Instance.gameOver) {
            Singleton<GameController>.Instance.newLetters();
        }
    }
}
