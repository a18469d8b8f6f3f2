/*
 * Shows one answer word as a row of covered letters. Assigning Word builds one letter TextMesh and
 * one box per character and places them StepSize apart, so StepSize and BoxScale must be set
 * first. Letters and Boxes are parallel by index, so revealing letter i means hiding box i.
 * ShowWord uncovers everything and sets Found, ShowHint uncovers one random covered letter and
 * charges a coin hint, and ShowLetterHint uncovers every match for a given letter.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ClosedWord : MonoBehaviour
{
    public List<TextMesh> Letters;
    public List<GameObject> Boxes;
    public GameObject ClosedWordLetterPrefab;
    public bool Found;
    public GameObject BoxPrefab;
    public float StepSize;
    public float BoxScale;

    private string word;
    public string Word 
    {
        get
        {
            return word;
        }
        set
        {
            // Letters and boxes are appended to the existing lists, and the layout loop walks the
            // whole Letters list.
            word = value;
            //adding letters
            foreach (char c in value)
            {
                GameObject go = Instantiate(ClosedWordLetterPrefab);
                go.transform.SetParent(transform);
                TextMesh text = go.GetComponent<TextMesh>();
                text.text = c.ToString();
                Letters.Add(text);

                GameObject box = Instantiate(BoxPrefab);
                box.transform.SetParent(transform);
                Boxes.Add(box);
            }

            //setting positions
            for (int i = 0; i < Letters.Count; i++)
            {
                // Font size scales with BoxScale relative to 2.4 and is truncated: a size of 40 at
                // BoxScale 2.8 becomes 46.
                Letters[i].fontSize = (int)(Letters[i].fontSize * BoxScale / 2.4f);
                Letters[i].color = Singleton<ThemeManager>.Instance.ActiveTheme.ClosedWordTextColor;
                Letters[i].gameObject.transform.localPosition = new Vector3(i * StepSize, 0, 0);
                // Box i shares letter i's x but sits at z = -1, versus 0 for the letter.
                Boxes[i].gameObject.transform.localPosition = new Vector3(i * StepSize, 0, -1);
            }
        }
    }

    void Awake()
    {
        

    }

    // Start is called before the first frame update
    void Start()
    {
        Found = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ShowWord()
    {
        foreach (var item in Boxes)
        {
            item.SetActive(false);
        }

        foreach (var item in Letters)
        {
            item.gameObject.SetActive(true);
        }

        Found = true;
    }

    /// <returns>if hint was applied</returns>
    public bool ShowHint()
    {
        // A fully revealed word has nothing left to hint.
        if (Found)
            return false;
        bool isActive = true;
        int counter = 0;
        do
        {
            // isActive records whether the chosen box was still showing; hiding an already hidden
            // box changes nothing, so only a previously covered letter counts as a new reveal.
            int r = Random.Range(0, Boxes.Count);
            isActive = Boxes[r].activeInHierarchy;
            Boxes[r].SetActive(false);
            Letters[r].gameObject.SetActive(true);
            if (isActive)
            {
                iTween.PunchScale(Letters[r].gameObject,new Vector3(1.5f,1.5f,1),2f);
                Letters[r].color = Singleton<ThemeManager>.Instance.ActiveTheme.ClosedWordTextColor;
                Singleton<AudioManager>.Instance.PlayHintSound();
                PlayParticleEffect(Letters[r].transform.position);
                // The coin is charged here, only when a letter was actually uncovered.
                Singleton<UtilManager>.Instance.UseCoinForHint();
                return true;
            }
            counter++;
        } while (!isActive && counter<300);
        return false;
    }
    public void ShowLetterHint(string letter)
    {
        for (int i = 0; i < Letters.Count; i++)
        {
            // Matching is ordinal and ignores case; every matching position is uncovered, without
            // touching Found or coins.
            if (Letters[i].text.Equals(letter, System.StringComparison.OrdinalIgnoreCase))
            {
                Letters[i].gameObject.SetActive(true);
                Boxes[i].SetActive(false);
            }
        }
    }

    public void PlayParticleEffect(Vector3 pos)
    {
        GameObject go = Instantiate(Singleton<ClosedWordsManager>.Instance.HintParticlePrefab);
        go.transform.position = pos;
        var particle = go.GetComponent<ParticleSystem>();
        particle.Play();

    }

    public IEnumerator ChangeColor( TextMesh text)
    {
        text.color = new Color(0f/255,94f/255,217f/255);
        // Started as a coroutine, the first color holds for 1.5 seconds before the text turns
        // black.
        yield return new WaitForSeconds(1.5f);
        text.color=Color.black;
    }

    
    public void PlayStartAnimation()
    {
        StartCoroutine(ShowBoxes());
    }
    public IEnumerator ShowBoxes()
    {
        foreach (var go in Boxes)
        {
            go.SetActive(true);
            // Each box grows to BoxScale over 0.5 seconds, and the next starts 0.03 seconds later,
            // so the whole row takes about box count × 0.03 seconds to begin.
            iTween.ScaleTo(go, iTween.Hash("scale", new Vector3(BoxScale, BoxScale, 1), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(0.03f);
        }
    }
}
