/*
 * Lays out every answer word of the puzzle as ClosedWord rows under this object, in columns of
 * RowCount words running left to right from 6-letter words down to 2-letter words. GameController
 * supplies AllWords, keyed by length as a string, and TotalWordCount, which fixes RowCount,
 * BoxScale and StepSize before any word is built. When a word is found or hinted, the strip
 * scrolls with iTween so the word is on screen, and each scroll completes into MoveCopyWord, which
 * flies CopyWordText onto the current word. Coin checks rely on UtilManager.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class ClosedWordsManager : Singleton<ClosedWordsManager>
{
    public GameObject ClosedWordPrefab;
    /// <summary>
    /// Created in Start, so CreateClosedWords relies on Start having run.
    /// </summary>
    private List<ClosedWord> ClosedWords;
    public float MaxX;
    private int RowCount = 8;
    private Vector3 TargetPosition;
    private float BoxScale = 2.4f;
    private ClosedWord CurrentCW;
    private float StepSize = 6.5f;
    public GameObject HintParticlePrefab;


    // Start is called before the first frame update
    void Start()
    {
        ClosedWords = new List<ClosedWord>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /**
     * closed words
     */
    public ClosedWord CreateClosedWord(string str, Vector3 pos)
    {
        GameObject go = Instantiate(ClosedWordPrefab);
        ClosedWord script = go.GetComponent<ClosedWord>();
        go.transform.SetParent(transform);
        // StepSize and BoxScale are set before Word because the Word setter lays out the letters
        // with them.
        script.StepSize = StepSize;
        script.BoxScale = BoxScale;
        script.Word = str;
        script.transform.position = pos;

        return script;
    }
    public void CreateClosedWords()
    {
        // New letters lay out a new puzzle on an empty board, with the strip back at x = 0, where
        // MoveRight and MoveLeft expect the layout to start.
        foreach (ClosedWord cw in ClosedWords)
            Destroy(cw.gameObject);
        ClosedWords.Clear();
        transform.position = new Vector3(0, transform.position.y, 0);
        WordCountRowCountMapping();
        // Rows count down from y = 55 in StepSize steps.
        float topRowY = 55;
        int counter = 0;
        float lastX = Camera.main.ViewportToWorldPoint(Vector3.zero).x + 10;
        print("create closed words");
        // Words are added longest first, so each column's first word is its longest.
        for (int i = 6; i >= 2; i--)
        {
            foreach (var word in Singleton<GameController>.Instance.AllWords[i.ToString()])
            {
                if (counter % RowCount == 0 && counter != 0)
                {
                    // A new column starts two steps right of the last box of the previous column's
                    // first, and longest, word; with RowCount 8 and StepSize 6.5, word 8 sits 13
                    // to the right of word 0's last box.
                    lastX = ClosedWords[counter - RowCount].Boxes[ClosedWords[counter - RowCount].Boxes.Count - 1].transform.position.x;
                    lastX += StepSize * 2;
                }
                ClosedWord cw = CreateClosedWord(word, new Vector3(lastX, topRowY - (counter % RowCount) * StepSize, 0));
                ClosedWords.Add(cw);
                counter++;
            }
        }
        // MaxX is taken while the strip is at x = 0, so it is the final word's last box offset
        // from the strip's origin.
        MaxX = ClosedWords[ClosedWords.Count - 1].Boxes.Last().transform.position.x;
        BringToMiddle();
        StartCoroutine(StartAnimation());
    }
    public void FindAndShowClosedWord(string word)
    {
        ClosedWord cw = FindClosedWord(word);
        if (cw!=null)
        {
            CurrentCW = cw;
            cw.ShowWord();
            // A word within 20 units of the right edge scrolls left, one past the left edge
            // scrolls right, and otherwise the copy text flies straight to it.
            if (cw.transform.position.x > Camera.main.ViewportToWorldPoint(Vector3.one).x - 20)
            {
                MoveLeft();
            }
            else if (cw.transform.position.x < Camera.main.ViewportToWorldPoint(Vector3.zero).x)
            {
                MoveRight();
            }
            else 
            {
                MoveCopyWord();
            }
        }

    }
    public void CopyWordMoveComplete()
    {
        Singleton<GameController>.Instance.CopyWordText.text = string.Empty;
        // The copy text is reset in front of WordText, at full scale and opaque, ready for the
        // next word.
        Singleton<GameController>.Instance.CopyWordText.transform.position = Singleton<GameController>.Instance.WordText.transform.position + new Vector3(0,0,-2);
        Singleton<GameController>.Instance.CopyWordText.transform.localScale = Vector3.one;
        iTween.FadeTo(Singleton<GameController>.Instance.CopyWordText.gameObject, 1, 0.01f);
    }
    public void AlreadyFoundAction(string word)
    {
        ClosedWord cw = FindClosedWord(word);
        if (cw != null)
            iTween.PunchScale(cw.gameObject, new Vector3(1.5f, 1, 1), 0.5f);
    }
    public ClosedWord FindClosedWord(string word)
    {
        foreach (var item in ClosedWords)
        {
            // Exact string match; returns the first hit, or null.
            if (item.Word == word)
            {
                return item;
            }
        }
        return null;
    }

    /**
     * hint is a show rndom letter box
     */
    public void ShowRandomLetterHint()
    {
        if (!Singleton<GameController>.Instance.gameOver)
        {
            // Random.Range with ints excludes the upper bound, so the index is 0 to 5 and boxArr
            // needs at least six entries.
            int r = Random.Range(0,6);
            string letter = Singleton<GameController>.Instance.boxArr[r].GetComponent<LetterBox>().Letter;
            foreach (ClosedWord cw in ClosedWords)
            {
                cw.ShowLetterHint(letter);

            }
        }
    }
    public void ShowHint()
    {
        if (!Singleton<GameController>.Instance.gameOver)
        {
            bool isActive=false;
            int counter = 0;
            // Requires 100 coins; the charge happens inside ClosedWord.ShowHint.
            if (Singleton<UtilManager>.Instance.CoinAmount >= 100)
            {
                do
                {
                    int r = Random.Range(0, ClosedWords.Count);
                    isActive = ClosedWords[r].ShowHint();
                    if (isActive)
                    {
                        if (ClosedWords[r].transform.position.x > Camera.main.ViewportToWorldPoint(Vector3.one).x - 20)
                        {
                            MoveLeft();
                        }
                        else if (ClosedWords[r].transform.position.x < Camera.main.ViewportToWorldPoint(Vector3.zero).x)
                        {
                            MoveRight();
                        }
                        return;
                    }
                    counter++;
                } while (!isActive && counter < 80);
                // After 80 random words yield no reveal, the hint button is disabled.
                Singleton<GameController>.Instance.HintButton.interactable=false;
            }
            
        }
    }
    public void MoveLeft()
    {
        // Placing the strip at orthographicSize/2 - MaxX puts the last box at world x
        // orthographicSize/2: size 40 with MaxX 120 gives x = -100, so the box lands at 20.
        Vector3 pos = new Vector3(Camera.main.orthographicSize/2-MaxX, this.gameObject.transform.position.y, 0);
        iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", 0.5f,"easetype", iTween.EaseType.easeInOutExpo, "oncompletetarget", gameObject, "oncomplete", "MoveCopyWord"));
    }
    public void MoveRight()
    {
        // x = 0 is where the strip was first laid out, with the first column near the left edge.
        Vector3 pos= new Vector3(0, this.gameObject.transform.position.y, 0);
        iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutExpo, "oncompletetarget", gameObject, "oncomplete", "MoveCopyWord"));
    }
    public void MoveCopyWord()
    {
        // CurrentCW is set only in FindAndShowClosedWord, so hint scrolls, which also end here,
        // use the last found word; before any is found, or once new letters destroyed it, there
        // is none to fly to.
        if (CurrentCW == null)
            return;
        iTween.MoveTo(Singleton<GameController>.Instance.CopyWordText.gameObject, new Vector3(CurrentCW.transform.position.x, CurrentCW.transform.position.y, -2), 0.5f);
        // Over 0.5 seconds the copy text moves onto the word, halves in scale and fades out, and
        // the scale tween's completion resets it.
        iTween.ScaleTo(Singleton<GameController>.Instance.CopyWordText.gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 1), "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "CopyWordMoveComplete", "easetype", iTween.EaseType.easeInCubic));
        iTween.FadeTo(Singleton<GameController>.Instance.CopyWordText.gameObject, 0, 0.5f);
    }
    public void WordCountRowCountMapping()
    {
        print("word count: " + Singleton<GameController>.Instance.TotalWordCount);
        // A count of 30 gives 7 rows at scale 2.2; above 50, for example 60 words, gives
        // ceil(60/6) = 10 rows at scale 20/10 = 2.
        if(Singleton<GameController>.Instance.TotalWordCount <= 24 )
        {
            RowCount = 6;
            BoxScale = 2.8f;
        }
        else if (Singleton<GameController>.Instance.TotalWordCount <= 28)
        {
            RowCount = 7;
            BoxScale = 2.6f;
        }
        else if (Singleton<GameController>.Instance.TotalWordCount <= 35)
        {
            RowCount = 7;
            BoxScale = 2.2f;
        }
        else if (Singleton<GameController>.Instance.TotalWordCount <= 40)
        {
            RowCount = 8;
            BoxScale = 2.2f;
        }
        else if (Singleton<GameController>.Instance.TotalWordCount <= 45)
        {
            RowCount = 9;
            BoxScale = 2f;
        }
        else if (Singleton<GameController>.Instance.TotalWordCount <= 50 ) 
        {
            RowCount = 10;
            BoxScale = 2f;
        }
        else
        {
            RowCount = Mathf.CeilToInt((float)Singleton<GameController>.Instance.TotalWordCount / 6);
            BoxScale = 20f / RowCount;
        }
        // StepSize keeps the 6.5-at-2.4 ratio: scale 2.2 gives about 5.96.
        StepSize = 6.5f * BoxScale / 2.4f;
    }
    public IEnumerator StartAnimation()
    {
        for (int i = 0; i < ClosedWords.Count; i++)
        {
            ClosedWords[i].PlayStartAnimation();
            if ((i + 1) % RowCount == 0)
            {
                // Words in a column start together, and the wait before the next column equals the
                // time the column's first, longest word takes to stagger in its boxes.
                yield return new WaitForSeconds(ClosedWords[i - (RowCount-1)].Boxes.Count * 0.03f);
            }
        }
    }
    public void BringToMiddle()
    {
        var cameraMax = Camera.main.ViewportToWorldPoint(Vector3.one).x - 10f;
        // Shifts by half the gap between MaxX and the screen's right edge less 10: with that edge
        // at 90 and MaxX 70, the strip moves 10 right.
        gameObject.transform.position += new Vector3((cameraMax - MaxX) / 2 , 0, 0);
    }
}
