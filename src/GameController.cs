/*
 * Runs one timed word round. It picks a word-list file not used in recent rounds, lays out tiles
 * for the first six-letter word in that file, and lets the player drag lines between tiles to
 * spell words, which are checked against the file and scored. Four bots earn points at random
 * intervals by drawing values from shuffled per-bot pools, and the five score tags are re-ranked
 * every frame. Start names the bots and runs the countdown coroutine, which calls Init to load
 * words, place tiles and set up the bots. After that, Update drives the clock, the line under the
 * pointer and bot scoring. At the first time-out the player is offered a continue; a later
 * time-out, or finding every word, calls GameOver, which loads the result scene.
 */
using JsonFx.Json;
using Kochava;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Derives from Singleton, so other code reaches this instance through
/// Singleton&lt;GameController&gt;.Instance; ShakeLetterWait uses the same path.
/// </summary>
public class GameController : Singleton<GameController>
{
    /// <summary>
    /// Round length in seconds. Init loads it into leftTime, and bot timing divides it by a word
    /// count: 90 / 20 = 4.5 s at the start and 90 / 40 = 2.25 s afterwards.
    /// </summary>
    private int MAX_DURATION = 90;

	/// <summary>
	/// Loaded from the "BestScore" preference in Init; scoreUpdate raises it and saves it when the
	/// current score passes it.
	/// </summary>
	public int bestScore;
	public int currentScore;

	public Dictionary<string, List<string>> AllWords;

	public GameObject[] players;
	public GameObject fakePlayer;
	public ScoreTag[] ScoreTags;
	/// <summary>
	/// Bot scores, indexed 0 to 3; GiveRandomPoint copies each one into the matching ScoreTags
	/// entry. ScoreTags[4] belongs to the human player.
	/// </summary>
	public int[] PlayersScore;
	/// <summary>
	/// After a shuffle, PositionArray[slot] holds the index of the box that moved to that slot's
	/// position. StartWithAnimation reveals tiles in this order. The fixed size of six matches the
	/// six-letter word.
	/// </summary>
	public int[] PositionArray = new int[6];

    public int NumOfFakePlayer;
	public float shakeMagnitude;
	public bool shouldShake;

    public Button ShuffleButton;
    public Button HintButton;
    public TextMesh WordText;
    public TextMesh CopyWordText;

	/// <summary>
	/// The setter always appends "_" as a cursor. Setting an empty word restarts the Blink
	/// coroutine by name, so only one blink loop runs. A non-empty word stops it and forces the
	/// text visible in case a blink left it hidden.
	/// </summary>
	private string word = string.Empty; public string Word {
		get { return word; }
		set { 
			word = value;
			if (word.Length == 0)
			{
				print("start blink");
                StopCoroutine("Blink");
                StartCoroutine("Blink");
			}
			else
			{
                StopCoroutine("Blink");
                WordText.gameObject.SetActive(true);
			}
			WordText.text = word + "_";
		}
	}
	/// <summary>
	/// Number of 2- to 6-letter lines in the current file. LiftFingerOperations compares it with
	/// FoundWords.Count to detect that every word has been found.
	/// </summary>
	public int TotalWordCount;
	/// <summary>
	/// Words accepted in the current puzzle. A repeat attempt is reported as already found;
	/// newLetters clears the list.
	/// </summary>
	public List<string> FoundWords;
	public LetterBox boxesScAccess;
	public GameObject RandomLetter;
	public GameObject emptyLetters;
	public int num_of_boxes;

	string RandomWord;
	public bool gameOver;
	private float leftTime;
    public Text LeftTimeText;
    public Text FoundWordsText;
    public Text scoreTxt;
    public Text bestScoreTxt;
    public GameObject[] boxArr;
    public List<Line> linesArr;
    public Line CurrentLine;
    public List<GameObject> usedLetters;
    public GameObject lines;
    int num_of_lines;
    int num_of_emptyletter;
    public string TriedString;
    public int howManyCollected;
    /// <summary>
    /// Exclusive upper bound of the random file index drawn in ChooseWordtoAsk; Init sets it by
    /// language.
    /// </summary>
    int numOfMaxFiles = 0;
    public bool unfinishedLine;
    public int whichLetter;
    bool GameStarted;
	/// <summary>
	/// One list per bot of point values still to be drawn. Zeros in a list are draws that score
	/// nothing.
	/// </summary>
	public List<List<int>> ScorePool;
    /// <summary>
    /// Per-bot countdown, in seconds, to the bot's next draw; Update decrements it and
    /// SetFakeTimeOne refills it.
    /// </summary>
    float[] FakeTime = null;
    /// <summary>
    /// Per-bot power parsed from the fake name entry. Higher power gives a smaller PowerAdjust
    /// factor, so shorter waits, and fewer zeros in the pool (2000 / power).
    /// </summary>
    int[] PlayersPower = null;
    private float fakeScoreTime = 6f;

    /// <summary>
    /// Scratch list that SetScoreTagsOrder fills and empties on every call; FinalOrderList keeps
    /// the last finished ranking.
    /// </summary>
    private List<ScoreTag> OrderList = new List<ScoreTag>();
    public List<ScoreTag> FinalOrderList;

    public GameObject ThreeSprite;
    public GameObject TwoSprite;
    public GameObject OneSprite;
    public GameObject BaslaSprite;
    public GameObject GoSprite;

    //tutorial check
    bool IsTutorial;
    Vector3[] TutorialMovePositions;
    public GameObject TutorialFinger;

    public bool TenSecWarningPlayed;
    /// <summary>
    /// Seconds since a word was found or the button shake was stopped. Above 10, Update shakes the
    /// hint and shuffle buttons.
    /// </summary>
    float WordFoundTimer;

    public Image LevelBarBackground;
    public Image LevelBarFill;
    public TextMeshProUGUI LevelText;
    public Image CoinAmountBackground;
    public TextMeshProUGUI CoinAmountText;

    /// <summary>
    /// Persisted list of recently used file indices, each one followed by '*', for example
    /// "12*845*".
    /// </summary>
    private string Last30WordsString;

    //continue ui 
    public Button ContinueWithAdButton;
    public Button ContinueWithCoinButton;
    public Button DontContinueButton;
    public Text AskToContinueText;
    public Text ContinueWithAdButtonText;
    public Text ContinueWithCoinButtonText;
    public Text ContinueWithCoinButtonCoinText;
    public Image ContinueWithAdButtonImage;
    public Image ContinueWithCoinButtonImage;
    /// <summary>
    /// Set once the continue prompt has been shown, so the next time-out goes straight to GameOver.
    /// </summary>
    private bool ContinueAsked;
    public Image ContinueBackground;

    /// <summary>
    /// Keeps this object across scene loads and stops the screen from sleeping. GameStarted stays
    /// false through the countdown, so Update does nothing until Init finishes.
    /// </summary>
    private void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameStarted = false;
    }

    /// <summary>
    /// Called by StartTimer after the countdown. The order matters: AllWords must exist before
    /// ChooseWordtoAsk fills it, PlayersPower from Start must be set before ScoreHavuzManage reads
    /// it, and the pools are built from the words just loaded. GameStarted is set last, so Update
    /// never runs on a half-built round.
    /// </summary>
    public void Init()
	{
        WordText.gameObject.SetActive(true);
        // Counts as the tutorial until the "tutorialPlayed" preference is set, which happens when
        // the first valid new word is found.
        IsTutorial = PlayerPrefs.GetInt("tutorialPlayed", 0) == 0;
        Last30WordsString = PlayerPrefs.GetString("last30Words", String.Empty);
        Word = String.Empty;
        usedLetters = new List<GameObject>();
        // Word lists keyed by word length written as a string, "2" to "6". GetAllWords fills them,
        // IsValid looks up word.Length.ToString(), and LoadScoreHavuz reads each key.
        AllWords = new Dictionary<string, List<string>>(StringComparer.InvariantCultureIgnoreCase);
        AllWords.Add("6", new List<string>());
        AllWords.Add("5", new List<string>());
        AllWords.Add("4", new List<string>());
        AllWords.Add("3", new List<string>());
        AllWords.Add("2", new List<string>());
        linesArr = new List<Line>();
        unfinishedLine = false;
        gameOver = false;
        leftTime = MAX_DURATION;
        shouldShake = false;
        whichLetter = -1;
        ScorePool = new List<List<int>>();
        TenSecWarningPlayed = false;
        bestScore = PlayerPrefs.GetInt("BestScore", 0);
        currentScore = 0;
        howManyCollected = 0;

        if (LanguageManager.IsTurkish())
        {
            numOfMaxFiles = 2202;
        }
        else
        {
            numOfMaxFiles = 2703;
        }

        CoinAmountText.text = Singleton<UtilManager>.Instance.CoinAmount.ToString();
        LevelText.text = Singleton<UtilManager>.Instance.Level.ToString();
        //level 36 fill; 193 full
        float barWidth = (((float)Singleton<UtilManager>.Instance.XpPoints / Singleton<UtilManager>.Instance.RequiredXp) * 157f) + 36f;
        LevelBarFill.rectTransform.sizeDelta = new Vector2(barWidth, LevelBarFill.rectTransform.sizeDelta.y);

        // Hints need at least 100 coins, so the button starts disabled below that amount.
        if (Singleton<UtilManager>.Instance.CoinAmount < 100)
        {
            Singleton<GameController>.Instance.HintButton.interactable = false;
        }

        HintButton.gameObject.SetActive(true);
        ShuffleButton.gameObject.SetActive(true);
        CoinAmountBackground.gameObject.SetActive(true);
        LevelBarBackground.gameObject.SetActive(true);

        AskToContinueText.text = LanguageManager.AskToContinue;

        // Four bots. The bot loops elsewhere hard-code 4, and FakeTime and PlayersPower are
        // allocated with four entries in Start.
        NumOfFakePlayer = 4;
        players = new GameObject[NumOfFakePlayer];
        PlayersScore = new int[NumOfFakePlayer];
        for (int i = 0; i < NumOfFakePlayer; i++)
            PlayersScore[i] = 0;

        num_of_emptyletter = num_of_boxes;
        RandomWord = ChooseWordtoAsk();

        SetLetters(RandomWord);

        // The tutorial keeps tiles in their original order so the finger path matches them; an
        // identity PositionArray reveals them as 0, 1, 2 and so on.
        if (!IsTutorial)
        {
            HarfleriKaristir();
        }
        else
        {
            for (int i = 0; i < boxArr.Length; i++)
            {
                PositionArray[i] = i;
            }
        }

        StartCoroutine(StartWithAnimation());
        // Runs after AllWords has been filled for this puzzle.
        Singleton<ClosedWordsManager>.Instance.CreateClosedWords();
        // Builds the bots' timers and pools from the words just loaded, so it must follow
        // ChooseWordtoAsk.
        ScoreHavuzManage();
        GameStarted = true;
        ContinueAsked = false;

        Tracker.SendEvent("Game Start");

        // Finger positions are read from the tile transforms that SetLetters has just placed; the
        // tutorial does not shuffle them.
        if (IsTutorial)
        {
            TutorialMovePositions = new Vector3[4];
            FindTutorialMovePositions();

            StartCoroutine("MoveTutorialFinger");
        }
	}

	/// <summary>
	/// Runs well before Init, which only comes after the four-second countdown. FakeTime and
	/// PlayersPower are allocated here because GetFakePlayerNames writes PlayersPower. A guest name
	/// gets a suffix from 1000 to 9998, since the integer Random.Range excludes its maximum.
	/// </summary>
	void Start()
	{
        FakeTime = new float[4];
        PlayersPower = new int[4];
        GetFakePlayerNames();
        TotalWordCount = 0;

        if (Singleton<UtilManager>.Instance.PlayerName.Equals(String.Empty))
        {
            Singleton<UtilManager>.Instance.PlayerName = LanguageManager.Guest + UnityEngine.Random.Range(1000, 9999);
        }

        ScoreTags[4].NameText.text = Singleton<UtilManager>.Instance.PlayerName;
        ScoreTags[4].NameText.color = Singleton<ThemeManager>.Instance.ActiveTheme.CorrectColor;
		StartCoroutine(StartTimer());
	}
    /// <summary>
    /// Does nothing until Init sets GameStarted, and nothing after the round ends or while the
    /// continue prompt is open.
    /// </summary>
    void Update()
    {
        if (GameStarted)
        {
            // With no word found for 10 s, the buttons shake. Counting the 3 s shake,
            // StopButtonAnimations resets the timer again, so shakes come about 13 s apart.
            if(WordFoundTimer > 10)
            {
                StartCoroutine("ShakeHintAndShuffleButtons");
                WordFoundTimer = 0;
            }
            else
            {
                WordFoundTimer += Time.deltaTime;
            }

            // While time remains, the clock ticks, the label shows whole seconds, the 10-second
            // warning plays once per TenSecWarningPlayed reset, the drag line follows the pointer
            // and the bots score.
            if (leftTime >= 0)
            {
                if (shouldShake == true)
                {
                    shakeLetters();
                }

                leftTime -= Time.deltaTime;
                // The cast truncates toward zero, so a final -0.4 s still shows as 00:00.
                LeftTimeText.text = ConvertSecondsToMinutes((int)leftTime);

                if (leftTime < 10 && !TenSecWarningPlayed)
                {
                    Singleton<AudioManager>.Instance.Play10SecondsWarningSound();
                    StartCoroutine(BlinkTimer());
                    TenSecWarningPlayed = true;
                }

                // Stretches the line from the last touched tile (whichLetter) to the pointer. For
                // a tile at (0,0) and the pointer at (30,40): distance 50, sprite height 82 and
                // midpoint (15,20). Adding 90° turns the sprite's local y axis, the one whose size
                // is stretched, onto the segment.
                if (CurrentLine != null)
                {
                    Camera mainCamera = Camera.main;
                    Vector3 mousePos = Input.mousePosition;
                    Vector3 objectPos = boxArr[whichLetter].gameObject.transform.position;

                    if (CurrentLine != null)
                    {
                        Vector3 euler = CurrentLine.gameObject.transform.rotation.eulerAngles;
                        mousePos = mainCamera.ScreenToWorldPoint(mousePos);


                        float diffx = objectPos.x - mousePos.x;
                        float diffy = objectPos.y - mousePos.y;

                        float angle = Mathf.Atan2(diffy, diffx);
                        angle *= Mathf.Rad2Deg;

                        euler.z = angle + 90f;

                        Vector3 midpoint = new Vector3((objectPos.x + mousePos.x) / 2f, (objectPos.y + mousePos.y) / 2f, 1f);

                        float distance = Mathf.Sqrt(diffx * diffx + diffy * diffy);
                        CurrentLine.gameObject.transform.position = midpoint;
                        CurrentLine.gameObject.transform.GetComponent<SpriteRenderer>().size = new Vector3(32, distance + 32, 0);
                        CurrentLine.gameObject.transform.rotation = Quaternion.Euler(euler);
                    }
                }

                SetScoreTagsOrder();

				// Each bot whose timer has run out draws one value from its pool and gets a new
				// wait.
				for (int i = 0; i < 4; i++)
				{
					FakeTime[i] -= Time.deltaTime;
					if (FakeTime[i] < 0)
					{
						GiveRandomPoint(i);
                        SetFakeTimeOne(i);
					}
				}
            }
            else if(leftTime < 0 && !gameOver)
            {
                gameOver = true;
                GameStarted = false;

                if (ContinueAsked)
                {
                    GameOver();
                }
                else
                {
                    AskForContinue();
                }
            }
        }
    }

    /// <summary>
    /// Started by name so LiftFingerOperations can stop it by name. Each cycle jumps to the first
    /// point, fades in, moves through the four points at 0.7 s each, fades out and pauses 0.5 s.
    /// The buttons it hides are shown again when a word is found.
    /// </summary>
    public IEnumerator MoveTutorialFinger()
    {
        TutorialFinger.SetActive(true);
        ShuffleButton.gameObject.SetActive(false);
        HintButton.gameObject.SetActive(false);

        while (true)
        {
            TutorialFinger.transform.position = TutorialMovePositions[0];
            iTween.FadeTo(TutorialFinger, 1f, 0.2f);

            for (int i = 0; i < TutorialMovePositions.Length; i++)
            {
                iTween.MoveTo(TutorialFinger, iTween.Hash("position", TutorialMovePositions[i], "time", 0.7f, "easetype", iTween.EaseType.easeOutQuad));
                yield return new WaitForSeconds(0.7f);
            }

            iTween.FadeTo(TutorialFinger, 0f, 0.2f);
            yield return new WaitForSeconds(0.5f);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Matches tiles to the four finger stops by letter, per language. If a letter occurs twice,
    /// the later box wins; if a letter is missing, its stop stays at the zero vector. z is -5,
    /// while the tiles sit at z 0.
    /// </summary>
    public void FindTutorialMovePositions()
    {
        if (LanguageManager.IsTurkish())
        {
            for (int i = 0; i < boxArr.Length; i++)
            {
                if (boxArr[i].GetComponent<LetterBox>().Letter.Equals("K"))
                {
                    TutorialMovePositions[0] = new Vector3(boxArr[i].transform.position.x, boxArr[i].transform.position.y, -5);
                }
                else if (boxArr[i].GetComponent<LetterBox>().Letter.Equals("A"))
                {
                    TutorialMovePositions[1] = new Vector3(boxArr[i].transform.position.x, boxArr[i].transform.position.y, -5);
                }
                else if (boxArr[i].GetComponent<LetterBox>().Letter.Equals("L"))
                {
                    TutorialMovePositions[2] = new Vector3(boxArr[i].transform.position.x, boxArr[i].transform.position.y, -5);
                }
                else if (boxArr[i].GetComponent<LetterBox>().Letter.Equals("E"))
                {
                    TutorialMovePositions[3] = new Vector3(boxArr[i].transform.position.x, boxArr[i].transform.position.y, -5);
                }
            }
        }
        else
        {
            for (int i = 0; i < boxArr.Length; i++)
            {
                if (boxArr[i].GetComponent<LetterBox>().Letter.Equals("D"))
                {
                    TutorialMovePositions[0] = new Vector3(boxArr[i].transform.position.x, boxArr[i].transform.position.y, -5);
                }
                else if (boxArr[i].GetComponent<LetterBox>().Letter.Equals("U"))
                {
                    TutorialMovePositions[1] = new Vector3(boxArr[i].transform.position.x, boxArr[i].transform.position.y, -5);
                }
                else if (boxArr[i].GetComponent<LetterBox>().Letter.Equals("S"))
                {
                    TutorialMovePositions[2] = new Vector3(boxArr[i].transform.position.x, boxArr[i].transform.position.y, -5);
                }
                else if (boxArr[i].GetComponent<LetterBox>().Letter.Equals("T"))
                {
                    TutorialMovePositions[3] = new Vector3(boxArr[i].transform.position.x, boxArr[i].transform.position.y, -5);
                }
            }
        }
    }

	/// <summary>
	/// Adds a random step of up to ±shakeMagnitude to the current x each frame, so the offset
	/// wanders. HarfleriTopla puts x back to 0.
	/// </summary>
	void shakeLetters()			//shakes current items to notify player
	{
		float deltaAmount = UnityEngine.Random.Range(-shakeMagnitude, shakeMagnitude);
		Vector3 currentPos = WordText.gameObject.transform.position;
		currentPos.x += deltaAmount;
		WordText.gameObject.transform.position = currentPos;
	}

    /// <summary>
    /// When a line is being dragged, it is finished at this tile and kept in linesArr, and a new
    /// line starts here. Alpha rises with the number of kept lines: 0.36, 0.52, 0.68, 0.84 and then
    /// 1.0 for the fifth line. MakeTransparent reapplies the same rule by position, so older lines
    /// are fainter.
    /// </summary>
    public void startLine(int index)
    {
        if (CurrentLine != null)
        {
            CurrentLine.endIndex = index;
            linesArr.Add(CurrentLine);
        }

		boxesScAccess = boxArr[index].gameObject.GetComponent<LetterBox>();
		boxesScAccess.isUsed = true;
		whichLetter = index;

        GameObject line = Instantiate(lines, boxArr[index].transform.position, Quaternion.identity);
        Line lineScript = line.GetComponent<Line>();
        lineScript.startIndex = index;
        unfinishedLine = true;
        CurrentLine = lineScript;
        Color lineColor = Singleton<ThemeManager>.Instance.ActiveTheme.LineColor;
        lineColor.a = 0.36f + (0.16f * linesArr.Count);
        CurrentLine.GetComponent<SpriteRenderer>().color = lineColor;
        MakeTransparent();
    }


    /// <summary>
    /// Destroys only the line following the pointer; finished lines stay until ClearLines.
    /// </summary>
    public void endLine()
    {
        unfinishedLine = false;
        if (CurrentLine != null)
        {
            Destroy(CurrentLine.gameObject);
            CurrentLine = null;
        }
    }


    /// <summary>
    /// Resets the line's end tile to the default grey and destroys the line object.
    /// </summary>
    public void DeleteLine(Line line)
    {
        boxArr[line.endIndex].GetComponent<TextMesh>().color = new Vector4(0.2f, 0.2f, 0.2f, 0.8666667f);
        Destroy(line.gameObject);
    }



    /// <summary>
    /// The null check skips entries whose objects were already destroyed, since destroyed Unity
    /// objects compare equal to null. It then marks the first num_of_boxes tiles unused.
    /// </summary>
    public void ClearLines()
    {
        for (int i = 0; i < linesArr.Count; i++)
        {
			if (linesArr [i] != null)
			Destroy(linesArr[i].gameObject);
        }
        for (int i = 0; i < num_of_boxes; i++) {
			
			boxesScAccess = boxArr [i].gameObject.GetComponent<LetterBox>();
			boxesScAccess.isUsed = false;

		}
		linesArr.Clear ();
    }

    /// <summary>
    /// Same alpha rule as startLine, indexed by position, so the newest kept line is the most
    /// opaque.
    /// </summary>
    public void MakeTransparent()
    {
        int count = linesArr.Count;
        for (int i = 0; i < count; i++)
        {
            Color lineColor = Singleton<ThemeManager>.Instance.ActiveTheme.LineColor;
            lineColor.a = 0.36f + (0.16f * i);

            linesArr[i].GetComponent<SpriteRenderer>().color = lineColor;

        }
    }

    /// <summary>
    /// Resets every tile to selectable (collider on) and the default grey. It clears the word,
    /// which restarts the cursor blink, and resets the attempt and the collected count. It also
    /// recentres WordText at x = 0, undoing any shake.
    /// </summary>
    public void HarfleriTopla()
    {
		for (int i = 0; i < boxArr.Length; i++) {
			boxArr [i].GetComponent<Collider> ().enabled = true;
            boxArr [i].GetComponent<TextMesh>().color = new Vector4(0.2f, 0.2f, 0.2f, 0.8666667f);
        }	
	    
		Word = string.Empty;
		howManyCollected = 0;
		TriedString = string.Empty;
        usedLetters.Clear();
        WordText.color = Singleton<ThemeManager>.Instance.ActiveTheme.WordColor;
        WordText.transform.position = new Vector3(0, WordText.transform.position.y, 0);
    }


    /// <summary>
    /// Adds howManyCollected for the current word, so it must run before LiftFingerOperations or
    /// HarfleriTopla sets that count back to 0.
    /// </summary>
    public void scoreUpdate()
    {
        currentScore = currentScore + howManyCollected;

        if (currentScore > bestScore)
        {
            PlayerPrefs.SetInt("BestScore", currentScore);
            bestScore = currentScore;
        }
        ScoreTags[4].Score = currentScore;
        
    }

    /// <summary>
    /// Recursion fills OrderList by picking the highest unplaced tag until it holds five. Tags are
    /// then stacked 70 apart from -192, and widths are scaled to the leader: 216 + 216 × score /
    /// leaderScore. With a leader at 40, a tag at 10 is 270 wide. A leader at 0 counts as 1, so all
    /// widths stay at 216.
    /// </summary>
    private void SetScoreTagsOrder()
    {
        if (OrderList.Count < 5)
        {
            OrderList.Add(FindMaxScorePlayer());
            SetScoreTagsOrder();
        }
        else
        {
            for (int i = 0; i < OrderList.Count; i++)
            {

                RectTransform rt = OrderList[i].GetComponent<RectTransform>();
                rt.anchoredPosition = new Vector2(0, -(192 + 70 * i));

                int firstItemScore = OrderList[0].Score == 0 ? 1 : OrderList[0].Score;
                float newWidth = 216f + ((216f * OrderList[i].Score) / firstItemScore);
                rt.sizeDelta = new Vector2(newWidth, rt.sizeDelta.y);
            }

            FinalOrderList.Clear();
            foreach (ScoreTag item in OrderList)
            {
                FinalOrderList.Add(item);
            }

            OrderList.Clear();
        }
    }

    /// <summary>
    /// The strict comparison keeps the earlier tag on ties. A start of -1 lets a score of 0
    /// qualify.
    /// </summary>
    ScoreTag FindMaxScorePlayer()
    {
        ScoreTag maxPlayer = ScoreTags[0];
        int maxScore = -1;

        foreach (ScoreTag item in ScoreTags)
        {
            if (!OrderList.Contains(item) && item.Score > maxScore)
            {
                maxScore = item.Score;
                maxPlayer = item;
            }
        }
        return maxPlayer;
    }

    public void GiveRandomPoint(int fakePlayerId)
    {
		PlayersScore [fakePlayerId] += GiveAnotherRand (fakePlayerId);
	    ScoreTags [fakePlayerId].Score = PlayersScore [fakePlayerId];
    }

    /// <summary>
    /// Draws without replacement, so a bot can never score more than its pool holds. An empty pool
    /// yields 0.
    /// </summary>
    int GiveAnotherRand(int playerID)
    {
        if (ScorePool[playerID].Count == 0)
            {
                print("yanlis yer");
                return 0;
            }
        int randomIndex = UnityEngine.Random.Range(0, ScorePool[playerID].Count);
        int score = ScorePool[playerID][randomIndex];
        ScorePool[playerID].RemoveAt(randomIndex);
        return score;
    }

    public void newLetters()
    {
        HarfleriTopla();
        // The new puzzle replaces the old one's tiles, words and count; the score, the clock and
        // the bots go on.
        foreach (GameObject box in boxArr)
            Destroy(box);
        // Clearing the lists, rather than replacing them, keeps the "2" to "6" keys that IsValid
        // and GetAllWords rely on.
        foreach (List<string> words in AllWords.Values)
            words.Clear();
        FoundWords.Clear();
        // Needed because GetTotalCountOfAllWords adds to the existing total.
        TotalWordCount = 0;
        RandomWord = ChooseWordtoAsk();
        SetLetters(RandomWord);
        // As at the round's start, the tutorial keeps its letters unshuffled.
        if (!IsTutorial)
        {
            HarfleriKaristir();
        }
        StartCoroutine(StartWithAnimation());
        Singleton<ClosedWordsManager>.Instance.CreateClosedWords();
    }

    /// <summary>
    /// Waits 0.5 s, then makes each tile visible and scales it to 1 with an elastic ease, 0.1 s
    /// apart, in PositionArray order, that is, by slot around the ring.
    /// </summary>
    public IEnumerator StartWithAnimation()
    {
        yield return new WaitForSeconds(0.5f);

        foreach (var item in PositionArray)
        {
            boxArr[item].gameObject.GetComponent<MeshRenderer>().enabled = true;
            iTween.ScaleTo(boxArr[item], iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Builds a random permutation by rejection: box i draws slots 0 to 5 until it finds an unused
    /// one, then tweens to that box's current position over 0.5 s. For example, j = 3 for box 0
    /// sends it to box 3's spot and sets PositionArray[3] = 0. Needs at most six boxes, since only
    /// six slots exist.
    /// </summary>
    public void HarfleriKaristir()
    {
        int[] rng = new[] { -1, -1, -1, -1, -1, -1 };

        int j;

        Singleton<AudioManager>.Instance.PlayShuffleSound();
        // Blocks the shuffle button for 0.55 s, just longer than the 0.5 s move.
        StartCoroutine(DisableShuffle());

        for (int i = 0; i < boxArr.Length; i++)
        {
            do
            {
                j = UnityEngine.Random.Range(0, 6);

            } while (rng.Contains(j));

            rng[i] = j;

            iTween.MoveTo(boxArr[i], boxArr[j].gameObject.transform.position, 0.5f);
            PositionArray[j] = i;
        }
    }

    /// <summary>
    /// Makes one tile per character, so the word length must match boxArr.Length. Integer
    /// arithmetic places the tiles on a ring of radius 40 centred at (0,-90), clockwise from the
    /// top in 60° steps: i = 0 gives 90°, so (0,-50), and i = 3 gives -90°, so (0,-130). Renderers
    /// stay off until StartWithAnimation.
    /// </summary>
    void SetLetters(string chosenWord)
    {
        for (int i = 0; i < chosenWord.Length; i++)
        {
            string s = chosenWord[i].ToString(); 
            boxArr[i] = Instantiate(RandomLetter);
            boxArr[i].GetComponent<LetterBox>().Letter = s;
            boxArr[i].gameObject.GetComponent<TextMesh>().text = s;
            boxArr[i].gameObject.GetComponent<LetterBox>().index = i;
        }

        for (int i = 0; i < boxArr.Length; i++)
        {
            float deg;
            deg = 360 / boxArr.Length * -(i + 1) + 150;
            deg *= Mathf.Deg2Rad;

            Vector3 dest = new Vector3(Mathf.Cos(deg), Mathf.Sin(deg), 0) * 40;
            boxArr[i].gameObject.transform.position = dest + new Vector3(0, -90, 0);
            boxArr[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Draws file indices until one is missing from the recent list. Prefixing "*" lets the first
    /// entry match and keeps 12 from matching 112: "*112*5*" contains "*5*" but not "*12*". The
    /// drawn index is recorded before the tutorial swaps in its fixed file.
    /// </summary>
    string ChooseWordtoAsk()
    {
        string chosenWord;
		int rand;

        do
        {
            rand = UnityEngine.Random.Range(0, numOfMaxFiles);
        } while (("*" + Last30WordsString).Contains("*" + rand + "*"));

        SetLast30WordsString(rand.ToString());

        print("selected one : " + "word" + rand.ToString());

        if (IsTutorial)
        {
            if (LanguageManager.IsTurkish())
            {
                rand = 1024;
            }
            else
            {
                rand = 33;
            }
        }

        // Loads the file named "word" plus the index from the language folder, fills AllWords,
        // adds to the total, shows "0 / total" and returns the first six-letter word.
        TextAsset chosenFile = Resources.Load<TextAsset>(LanguageManager.FolderName + "/word" + rand.ToString());
        GetAllWords(chosenFile);
        GetTotalCountOfAllWords();
        FoundWordsText.text = FoundWords.Count + " / " + TotalWordCount;
        chosenWord = GetWordFromFile();
        print(rand);
        print(chosenWord);
        return chosenWord;
    }

    public void CreateString()
    {
		TriedString = Word; 
		print ("tried string: " + TriedString);
    }

    /// <summary>
    /// Needs a non-empty Word; Substring with a length of -1 throws.
    /// </summary>
    public void DeleteLastChar()
    {
        Word = Word.Substring(0, Word.Length - 1);
    }

	/// <summary>
	/// Returns the first six-letter word in file order; the file must contain at least one.
	/// </summary>
	string GetWordFromFile()
	{
		
		return AllWords ["6"][0];
		
	}

	/// <summary>
	/// Looks up the list for the word's length and compares without regard to case. Lengths outside
	/// 2 to 6 have no key and the indexer throws; LiftFingerOperations screens out single letters.
	/// </summary>
	public bool IsValid(string word)
	{
        return AllWords[word.Length.ToString()].Contains(word, StringComparer.InvariantCultureIgnoreCase);
	}

    /// <summary>
    /// Splits on any line ending, drops blank lines and keeps only lines of 2 to 6 characters.
    /// Lines are not trimmed, and a repeated line is added, and later counted, twice.
    /// </summary>
    public void GetAllWords(TextAsset file)
    {
        string[] stringSeparators = new string[] { "\r\n", "\n", "\r" };
        string[] lines = file.text.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

        foreach (string item in lines)
        {
            if ((item.Length >= 2) && (item.Length <= 6))
            {
                AllWords[item.Length.ToString()].Add(item);
            }
        }
    }

    /// <summary>
    /// Fills every tag except the last, the player's, from a random entry. The entry is split at
    /// its last space: "Alpha Beta 75" gives the name "Alpha Beta" and power 75. Convert.ToInt32
    /// accepts the leading space. An entry without a space makes Substring throw, and two bots may
    /// get the same entry.
    /// </summary>
    public void GetFakePlayerNames()
    {
        print("get fake player names : " + ScoreTags.Length);
        for (int i = 0; i < ScoreTags.Length - 1; i++)
        {

            string FullName = Singleton<UtilManager>.Instance.FakeNamesList[UnityEngine.Random.Range(0, Singleton<UtilManager>.Instance.FakeNamesList.Count)];
            int lastSpaceIndex = FullName.LastIndexOf(" ");
            string Name = FullName.Substring(0, lastSpaceIndex);
            string Power = FullName.Substring(lastSpaceIndex, FullName.Length - lastSpaceIndex);

            ScoreTags[i].NameText.text = Name;
            PlayersPower[i] = Convert.ToInt32(Power);
            print("bot name and power : " + Name + " " + Power);
        }
    }

    /// <summary>
    /// Sends the score and found ratio as JSON with the "Game Over" event and raises the stored
    /// best score. It stops all coroutines, including the blink loops, before loading the result
    /// scene; this object itself survives the load.
    /// </summary>
    void GameOver()
    {
        gameOver = true;
        Dictionary<string, object> eventAttr = new Dictionary<string, object>();
        eventAttr.Add("score", currentScore);
        eventAttr.Add("foundRatio", GetFoundWordRatio());

        string json = JsonWriter.Serialize(eventAttr);
        Tracker.SendEvent("Game Over", json);

        if (currentScore > Singleton<UtilManager>.Instance.BestScore)
        {
            Singleton<UtilManager>.Instance.BestScore = currentScore;
            PlayerPrefs.SetInt("bestScore", currentScore);
            PlayerPrefs.Save();
        }

        StopAllCoroutines();
        SceneManager.LoadScene("ResultScene");
    }

    /// <summary>
    /// The round is already paused because GameStarted is false. The coin option needs 500 coins,
    /// and the ad option needs a rewarded video that has finished loading.
    /// </summary>
    void AskForContinue()
    {
        ShowHideContinueUI(true);
        ContinueAsked = true;

        if (Singleton<UtilManager>.Instance.CoinAmount >= 500)
        {
            EnableDisableCoinButton(true);
        }
        else
        {
            EnableDisableCoinButton(false);
        }

        if (Singleton<AdManager>.Instance.IsRewardBasedVideoLoaded())
        {
            EnableDisableAdButton(true);
        }
        else
        {
            EnableDisableAdButton(false);
        }
    }

    /// <summary>
    /// Sets interactable and dims the label, the coin text and the icon together.
    /// </summary>
    public void EnableDisableCoinButton(bool enabled)
    {
        ContinueWithCoinButton.interactable = enabled;
        TextDisableEffect(ContinueWithCoinButtonText, !enabled);
        TextDisableEffect(ContinueWithCoinButtonCoinText, !enabled);
        ImageDisableEffect(ContinueWithCoinButtonImage, !enabled);
    }

    public void EnableDisableAdButton(bool enabled)
    {
        ContinueWithAdButton.interactable = enabled;
        TextDisableEffect(ContinueWithAdButtonText, !enabled);
        ImageDisableEffect(ContinueWithAdButtonImage, !enabled);
    }

    /// <summary>
    /// Keeps the colour and only sets alpha: 0.25 when disabled, 1 otherwise.
    /// </summary>
    void TextDisableEffect(Text text, bool disabled)
    {
        float alpha = 1;
        if (disabled)
        {
            alpha = 0.25f;
        }
        Color txtColor = text.color;
        txtColor.a = alpha;
        text.color = txtColor;
    }

    void ImageDisableEffect(Image image, bool disabled)
    {
        float alpha = 1;
        if (disabled)
        {
            alpha = 0.25f;
        }
        Color txtColor = image.color;
        txtColor.a = alpha;
        image.color = txtColor;
    }

    /// <summary>
    /// Only logs the choice and starts the ad; the round resumes only through ContinuePlaying.
    /// </summary>
    public void ContinueWithAdButtonClick()
    {
        AnalyticsEvent.Custom("continueWithAd");
        Singleton<AdManager>.Instance.ShowRewardBasedVideo();
    }

    public void ContinueWithCoinButtonClick()
    {
        AnalyticsEvent.Custom("continueWithCoin");
        Singleton<UtilManager>.Instance.UseCoinForContinue();
    }

    /// <summary>
    /// Ends the round at once without resuming.
    /// </summary>
    public void DontContinueButtonClick()
    {
        AnalyticsEvent.Custom("dontContinue");
        GameOver();
    }

    /// <summary>
    /// Grants 30 more seconds and re-arms the 10-second warning. ContinueAsked stays true, so the
    /// next time-out ends the round.
    /// </summary>
    public void ContinuePlaying()
    {
        ShowHideContinueUI(false);

        TenSecWarningPlayed = false;
        leftTime = 30;
        gameOver = false;
        GameStarted = true;
    }

    public void ShowHideContinueUI(bool show)
    {
        ContinueBackground.gameObject.SetActive(show);
    }

    /// <summary>
    /// Float division; for example, 12 of 48 words gives 0.25. A total of zero gives NaN rather
    /// than throwing.
    /// </summary>
    float GetFoundWordRatio()
    {
        return (((float)FoundWords.Count) / TotalWordCount);
    }

    /// <summary>
    /// Zero-pads both parts: 75 gives "01:15" and 9 gives "00:09".
    /// </summary>
    string ConvertSecondsToMinutes(int secondsValue)
    {
        int minutesValue = (secondsValue / 60);
        string minutesString = minutesValue < 10 ? "0" + minutesValue : minutesValue.ToString();
        int remainingSeconds = (secondsValue % 60);
        string secondsString = remainingSeconds < 10 ? "0" + remainingSeconds : remainingSeconds.ToString();

        return (minutesString + ":" + secondsString);
    }

    /// <summary>
    /// Handles a finger lift. After the game is over, input is ignored, and single letters are
    /// never checked. A new valid word ends the tutorial, recolours the word and lines, scores and
    /// may finish the round. A repeated word or a non-word gets its own colour, sound and shake. In
    /// every case the drag line is removed, and tiles and lines are reset 0.25 s later so the
    /// colours stay visible briefly.
    /// </summary>
    public void LiftFingerOperations()
    {
        if (!gameOver)
        {
            CreateString();

            if (TriedString.Length > 1)
            {
                if (IsValid(TriedString))
                {
                    if (!FoundWords.Contains(TriedString))
                    {
                        // Runs for every new word, not only during the tutorial, and stores
                        // "tutorialPlayed" on the first one.
                        StopCoroutine("MoveTutorialFinger");
                        TutorialFinger.SetActive(false);
                        IsTutorial = false;
                        PlayerPrefs.SetInt("tutorialPlayed", 1);
                        PlayerPrefs.Save();
                        ShuffleButton.gameObject.SetActive(true);
                        HintButton.gameObject.SetActive(true);

                        CopyWordText.text = Word;
                        // Moves CopyWordText left and down by WordText's half-width and
                        // half-height, starting from wherever CopyWordText currently sits.
                        CopyWordText.transform.position -= new Vector3(WordText.transform.gameObject.GetComponent<Renderer>().bounds.extents.x,
                                                                WordText.transform.gameObject.GetComponent<Renderer>().bounds.extents.y,
                                                                0);

                        iTween.PunchScale(FoundWordsText.gameObject, new Vector3(1.1f, 1.1f, 1f), 0.5f);
                        StopButtonAnimations();
                        WordFoundTimer = 0;
                        WordText.color = Singleton<ThemeManager>.Instance.ActiveTheme.CorrectColor;
                        ChangeLineColor(Singleton<ThemeManager>.Instance.ActiveTheme.CorrectColor);
                        Singleton<ClosedWordsManager>.Instance.FindAndShowClosedWord(TriedString);
                        Singleton<AudioManager>.Instance.PlayCorrectSound();

                        // Scores before the word is added, then checks whether every word has now
                        // been found.
                        scoreUpdate();
                        FoundWords.Add(TriedString);
                        FoundWordsText.text = FoundWords.Count + " / " + TotalWordCount;
                        if(FoundWords.Count == TotalWordCount)
                        {
                            AllWordsFound(leftTime);
                        }
                    }
                    else
                    {
                        WordText.color = Singleton<ThemeManager>.Instance.ActiveTheme.AlreadyFoundColor;
                        Singleton<AudioManager>.Instance.PlayAlreadyFoundSound();
                        Singleton<ClosedWordsManager>.Instance.AlreadyFoundAction(Word);
                        StartCoroutine(ShakeLetterWait());
                    }
                }
                else
                {
                    print("kelime degil");
                    WordText.color = Singleton<ThemeManager>.Instance.ActiveTheme.WrongColor;
                    ChangeLineColor(Singleton<ThemeManager>.Instance.ActiveTheme.WrongColor);
                    Singleton<AudioManager>.Instance.PlayWrongSound();
                    StartCoroutine(ShakeLetterWait());
                }
            }

            howManyCollected = 0;
            endLine();

            // Started by name after the 0.25 s reset in WaitForMe.
            StartCoroutine("WaitForMe");
        }
    }

    /// <summary>
    /// True during the 0.25 s pause before tiles and lines are reset.
    /// </summary>
    public bool IsWaiting;

    IEnumerator WaitForMe()
    {
        IsWaiting = true;
        yield return new WaitForSeconds(0.25f);
        HarfleriTopla();
        ClearLines();
        IsWaiting = false;
    }

    /// <summary>
    /// Lets Update jitter the word for 0.25 s.
    /// </summary>
    IEnumerator ShakeLetterWait()
    {
        Singleton<GameController>.Instance.shouldShake = true;
        yield return new WaitForSeconds(0.25f);
        shouldShake = false;
    }

    public void GetTotalCountOfAllWords()
    {
        // Adds to the running total without resetting it first; it starts at zero in Start and
        // again in newLetters.
        foreach(KeyValuePair<string, List<string>> keyVal in AllWords)
        {
            TotalWordCount += keyVal.Value.Count;
        }
    }

    /// <summary>
    /// Applies the new hue but keeps each line's own alpha, so older lines stay fainter. toColor is
    /// a struct copy, so setting its alpha has no effect outside this method.
    /// </summary>
    public void ChangeLineColor(Color toColor)
    {
        print("change line color");
        foreach(Line line in linesArr)
        {
            Color fromColor = line.gameObject.GetComponent<SpriteRenderer>().color;
            print(fromColor);

            toColor.a = fromColor.a;

            line.gameObject.GetComponent<SpriteRenderer>().color = toColor;
        }
    }

    /// <summary>
    /// Toggles the word every 0.3 s until the round ends; the Word setter starts and stops it by
    /// name.
    /// </summary>
    public IEnumerator Blink()
    {
        while (!gameOver)
        {
            yield return new WaitForSeconds(.3f);
            WordText.gameObject.SetActive(false);

            yield return new WaitForSeconds(.3f);
            WordText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same toggle for the clock label, started once the last 10 seconds begin.
    /// </summary>
    public IEnumerator BlinkTimer()
    {
        while (!gameOver)
        {
            yield return new WaitForSeconds(.3f);
            LeftTimeText.gameObject.SetActive(false);

            yield return new WaitForSeconds(.3f);
            LeftTimeText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Turns off the Button component for 0.55 s so a second shuffle cannot start mid-move.
    /// </summary>
    public IEnumerator DisableShuffle()
    {
        ShuffleButton.enabled = false;
        yield return new WaitForSeconds(0.55f);
        ShuffleButton.enabled = true;
    }

    /// <summary>
    /// Button handler; shuffling stops once the round is over.
    /// </summary>
    public void Shuffle()
    {
        if (!gameOver)
        {
            HarfleriKaristir();
        }
    }

    /// <summary>
    /// Shows 3, 2 and 1 for a second each, growing and fading, then a language-specific start
    /// sprite. Init runs after four seconds.
    /// </summary>
    public IEnumerator StartTimer()
    {
        int counter = 3;

        Singleton<AudioManager>.Instance.PlayCountdownSound();
        iTween.ScaleTo(ThreeSprite, new Vector3(10, 10, 1), 0.7f);
        iTween.FadeTo(ThreeSprite, 0, 1f);

        yield return new WaitForSeconds(1);
        print("2");
        counter--;
        ThreeSprite.SetActive(false);
        TwoSprite.SetActive(true);
        iTween.ScaleTo(TwoSprite, new Vector3(10, 10, 1), 0.7f);
        iTween.FadeTo(TwoSprite, 0, 1f);

        yield return new WaitForSeconds(1);
        print("1");
        counter--;
        TwoSprite.SetActive(false);
        OneSprite.SetActive(true);
        iTween.ScaleTo(OneSprite, new Vector3(10, 10, 1), 0.7f);
        iTween.FadeTo(OneSprite, 0, 1f);

        yield return new WaitForSeconds(1);
        print("basla!");
        counter--;
        OneSprite.SetActive(false);

        if (LanguageManager.IsTurkish())
        {
            BaslaSprite.SetActive(true);
            iTween.ScaleTo(BaslaSprite, new Vector3(5, 5, 1), 0.7f);
            iTween.FadeTo(BaslaSprite, 0, 1f);
        }
        else
        {
            GoSprite.SetActive(true);
            iTween.ScaleTo(GoSprite, new Vector3(5, 5, 1), 0.7f);
            iTween.FadeTo(GoSprite, 0, 1f);
        }

        yield return new WaitForSeconds(1);
        Init();
    }

	

	/// <summary>
	/// Extra wait that grows as time runs out: 120 / left times a factor by power band. With 60 s
	/// left and power 75 it is 2 × 1.4 = 2.8; with 10 s left it is 12 × 1.4 = 16.8. Powers from 41
	/// to 60 share the factor 1.5.
	/// </summary>
	public float maxTime(float left, int power){
		if (power > 80) {
			return (120 / left) * 1.3f;
		} else if (power > 70) {
			return (120 / left) * 1.4f;
		} else if (power > 60) {
			return (120 / left) * 1.5f;
		} else if (power > 40) {
			return (120 / left) * 1.5f;
		} else if (power > 30) {
			return (120 / left) * 1.7f;
		} else 
			return (120 / left) * 1.8f;

	
	}

	/// <summary>
	/// Scales the average wait by power: 1.2 above 80, rising to 2.12 at 20 or below. Power 55 with
	/// an average of 2.25 gives 2.25 × 1.66 ≈ 3.73 s.
	/// </summary>
	float PowerAdjust(int power, float ave){
        if (power > 80)
        {
            return ave * 1.2f;
        }
        else if (power > 70)
        {
            return ave * 1.4f;
        }
        else if (power > 60)
        {
            return ave * 1.6f;
        }
        else if (power > 50)
        {
            return ave * 1.66f;
        }
        else if (power > 40)
        {
            return ave * 1.77f;
        }
        else if (power > 30)
        {
            return ave * 1.96f;
        }
        else if (power > 20)
        {
            return ave * 2.06f;
        }
        else
        {
            return ave * 2.12f;
        }
    }

    /// <summary>
    /// Adds one entry per word, valued at its length, to a single list and appends that list to
    /// each of the four pools. Two six-letter and ten three-letter words give two 6s and ten 3s.
    /// Returns the number of word entries.
    /// </summary>
    int LoadScoreHavuz(Dictionary<string, List<string>> dict)
    {
        List<int> Score = new List<int>();
        for (int i = 0; i < dict["6"].Count; i++)
        {
            Score.Add(6);
        }
        for (int i = 0; i < dict["5"].Count; i++)
        {
            Score.Add(5);
        }
        for (int i = 0; i < dict["4"].Count; i++)
        {
            Score.Add(4);
        }
        for (int i = 0; i < dict["3"].Count; i++)
        {
            Score.Add(3);
        }
        for (int i = 0; i < dict["2"].Count; i++)
        {
            Score.Add(2);
        }
        for (int i = 0; i < 4; i++)
            ScorePool[i].AddRange(Score);

        return Score.Count;
    }

    /// <summary>
    /// Sets the first timers, creates four empty pools, loads word values, pads each pool with
    /// zeros and shuffles it.
    /// </summary>
    void ScoreHavuzManage()
    {
        SetFakeTimeAll();
        for (int i = 0; i < 4; i++)
        {
            List<int> newList = new List<int>();
            ScorePool.Add(newList);
        }
        LoadScoreHavuz(AllWords);

        for (int i = 0; i < 4; i++)
        {
            // Zero padding is 2000 / power, clamped to 20..50. Power 80 gives 25 zeros, power 30
            // gives 66, which is cut to 50, and power 100 gives 20. Power must not be 0, or the
            // integer division throws.
            int randomizer = 2000 / PlayersPower[i];
            randomizer = Mathf.Clamp(randomizer, 20, 50);
   
            for (int j = 0; j < randomizer; j++)
            {
                ScorePool[i].Add(0);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            ShuffleScoreHavuz(ScorePool[i]);
        }
    }

    /// <summary>
    /// Fisher–Yates shuffle: each position swaps with a random index from itself to the end, since
    /// the integer Random.Range excludes Count.
    /// </summary>
    void ShuffleScoreHavuz(List<int> pool)
    {
        for (int i = 0; i < pool.Count; i++)
        {
            int temp = pool[i];
            int randomIndex = UnityEngine.Random.Range(i, pool.Count);
            pool[i] = pool[randomIndex];
            pool[randomIndex] = temp;
        }
    }

    /// <summary>
    /// First wait is drawn between 2 s and PowerAdjust(power, 4.5) - 1; power 90 gives 4.5 × 1.2 -
    /// 1 = 4.4 s.
    /// </summary>
    void SetFakeTimeAll()
    {
        float AverageTimeForBots = AverageTimeForBotsHandle(20, MAX_DURATION);

        for (int i = 0; i < 4; i++)
        {
            int power = PlayersPower[i];
            FakeTime[i] = UnityEngine.Random.Range(2f, (PowerAdjust(power, AverageTimeForBots)) - 1);
        }
    }

    /// <summary>
    /// Uses an average of 2.25 s. With more than 60 s left, the range is 2 to adj - 1. With under
    /// 20 s left, it is 1 to adj + maxTime - 2; otherwise it is 1 to adj + maxTime. At 40 s left
    /// with power 75: adj = 3.15 and maxTime = 4.2, so the range is 1 to 7.35.
    /// </summary>
    void SetFakeTimeOne(int id)
    {
        float AverageTimeForBots = AverageTimeForBotsHandle(40, MAX_DURATION);
        int power = PlayersPower[id];
        
        if(ShouldBoostFirst30Seconds())
        {
            FakeTime[id] = UnityEngine.Random.Range(2f, (PowerAdjust(power, AverageTimeForBots)) - 1);
        }
        else if(ShouldBoostLast20Seconds())
        {
            FakeTime[id] = UnityEngine.Random.Range(1f, (PowerAdjust(power, AverageTimeForBots) + maxTime(leftTime, power) - 2));
        }
        else
        {
            FakeTime[id] = UnityEngine.Random.Range(1f, (PowerAdjust(power, AverageTimeForBots) + maxTime(leftTime, power)));
        }
    }

    /// <summary>
    /// True only while more than 60 s remain, the first 30 s of a 90 s round; never during the 30 s
    /// a continue grants.
    /// </summary>
    bool ShouldBoostFirst30Seconds()
    {
        return leftTime > 60;
    }

    bool ShouldBoostLast20Seconds()
    {
        return leftTime < 20;
    }

    float AverageTimeForBotsHandle(int num_of_word, float gametime)
    {
        return gametime / num_of_word;
    }

    /// <summary>
    /// The shuffle button always shakes; the hint button shakes only when coins are above 0. After
    /// 3 s the tweens are stopped.
    /// </summary>
    public IEnumerator ShakeHintAndShuffleButtons()
    {
        iTween.ShakePosition(ShuffleButton.gameObject, new Vector3(30, 0, 0), 0.5f);

        if(Singleton<UtilManager>.Instance.CoinAmount > 0)
        {
            iTween.ShakePosition(HintButton.gameObject, new Vector3(30, 0, 0), 0.5f);
        }

        yield return new WaitForSeconds(3f);
        StopButtonAnimations();
    }

    /// <summary>
    /// Stops the buttons' tweens, restores their scale and restarts the idle timer.
    /// </summary>
    public void StopButtonAnimations()
    {
        iTween.Stop(ShuffleButton.gameObject);
        iTween.Stop(HintButton.gameObject);
        ShuffleButton.gameObject.transform.localScale = Vector3.one;
        HintButton.gameObject.transform.localScale = Vector3.one;
        WordFoundTimer = 0;
    }

    public void AllWordsFound(float remainingTime)
    {
        HintButton.interactable = false;
        // The animation counts from the old score, and the bonus is then added directly to
        // currentScore. The clock, the bots and the input stop at once, with no offer to continue.
        AnimateScoreIncrease(currentScore, (int)remainingTime);
        // The bonus is whole seconds left: 23.7 s adds 23 points.
        currentScore += (int)remainingTime;
        gameOver = true;
        GameStarted = false;
        StartCoroutine(GameOverAfterScoreIncrease());
    }

    /// <summary>
    /// Ends the round once the count-up shows the bonus, so the ranking and the reward include it.
    /// </summary>
    IEnumerator GameOverAfterScoreIncrease()
    {
        // Waits a frame at a time until the tag shows the final score, which needs the count-up's
        // last update to land exactly on it. With a bonus of 0, it exits after one frame.
        do
        {
            yield return null;
        } while (ScoreTags[4].Score != currentScore);

        // Update no longer runs, so the ranking is refreshed here to include the bonus.
        SetScoreTagsOrder();
        GameOver();
    }

    void SetLast30WordsString(string textToAdd)
    {
        Last30WordsString = Last30WordsString + textToAdd + "*";

        // Past 200 characters, the oldest entry and its '*' separator are cut off.
        if(Last30WordsString.Length > 200)
        {
            int firstStarIndex = Last30WordsString.IndexOf("*");
            Last30WordsString = Last30WordsString.Substring(firstStarIndex + 1);
        }

        // Saved on every new word so the list survives restarts.
        PlayerPrefs.SetString("last30Words", Last30WordsString);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Tweens the number over 1 s with ease-in-out. iTween calls ChangeScoreText on this object by
    /// name on every update.
    /// </summary>
    public void AnimateScoreIncrease(int startAmount, int amount)
    {
        int finalAmount = startAmount + amount;

        iTween.ValueTo(ScoreTags[4].gameObject, iTween.Hash("from", startAmount, "to", finalAmount, "time", 1f, "onupdatetarget", gameObject,
                                                                   "onupdate", "ChangeScoreText", "easetype", iTween.EaseType.easeInOutQuad));
    }

    /// <summary>
    /// Called only by name from the iTween callback, so renaming it breaks the count-up. The float
    /// is truncated to an int.
    /// </summary>
    void ChangeScoreText(float newAmount)
    {
        ScoreTags[4].Score = (int)newAmount;
    }
}
