/*
 * Reads touch and mouse input each frame and turns a drag across letter tiles into the word being
 * built in the GameController singleton, which holds all of the state involved. Touching a new
 * tile records it in usedLetters, stretches the live line sprite from the previous tile to it,
 * plays a clip, appends the tile's letter to Word and starts a new line from that tile. Dragging
 * back onto the tile where the newest recorded line starts undoes one step. Lifting the finger or
 * releasing the mouse hands over to LiftFingerOperations.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Camera cam;

    private void Start()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        // A touch ending calls LiftFingerOperations without the IsWaiting check that the mouse
        // path applies.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Ended:
                    Singleton<GameController>.Instance.LiftFingerOperations();
                    break;
            }

        }



        // Mouse release only counts when no touch is active.
        if (Input.touchCount == 0 && Input.GetMouseButtonUp(0))
        {
            if(!Singleton<GameController>.Instance.IsWaiting)
                Singleton<GameController>.Instance.LiftFingerOperations();
        }

        if (Input.touchCount == 1 || Input.GetMouseButton(0))
        {
            // The raycast uses Input.mousePosition for touches as well as for the mouse.
            if (!Singleton<GameController>.Instance.IsWaiting && !Singleton<GameController>.Instance.gameOver)
            {
                RaycastHit hit;
                Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // usedLetters holds each tile at most once, so a tile adds its letter only
                    // once per word unless the step back below removes it.
                    if (!Singleton<GameController>.Instance.usedLetters.Contains(hit.transform.gameObject))
                    {
                        Singleton<GameController>.Instance.usedLetters.Add(hit.transform.gameObject);
                        hit.transform.GetComponent<TextMesh>().color = Color.white;
                        Singleton<GameController>.Instance.howManyCollected += 1;
                        // The previous tile is boxArr[whichLetter], so the line segment runs from
                        // that tile to the hit tile.
                        var idx = Singleton<GameController>.Instance.whichLetter;
                        if(Singleton<GameController>.Instance.CurrentLine != null) 
                        {
                            Vector3 endPoint = hit.transform.position;
                            Vector3 startPoint = Singleton<GameController>.Instance.boxArr[idx].gameObject.transform.position;
                            // The sprite sits at the midpoint with z fixed at 1; for example,
                            // start (0,0) and end (10,0) give (5,0,1).
                            Vector3 centerPoint = new Vector3((endPoint.x + startPoint.x) / 2, (endPoint.y + startPoint.y) / 2, 1);
                            if (Singleton<GameController>.Instance.CurrentLine != null)
                            {
                                Singleton<GameController>.Instance.CurrentLine.transform.position = centerPoint;
                                float xDiff = endPoint.x - startPoint.x;
                                float yDiff = endPoint.y - startPoint.y;
                                // Atan2 gives the direction in radians, converted to degrees; the
                                // extra 90 turns the sprite's long side, its height, onto that
                                // direction: xDiff 10 and yDiff 0 give z = 90.
                                float angle = Mathf.Atan2(yDiff, xDiff);
                                angle = Mathf.Rad2Deg * angle;

                                var euler = Singleton<GameController>.Instance.CurrentLine.gameObject.transform.rotation.eulerAngles;
                                euler.z = angle + 90;
                                var distance = Mathf.Sqrt(xDiff * xDiff + yDiff * yDiff);
                                // Height is the distance plus 32 and width is 32, so a distance of
                                // 10 gives a 32 by 42 sprite.
                                Singleton<GameController>.Instance.CurrentLine.gameObject.transform.GetComponent<SpriteRenderer>().size = new Vector3(32f, distance + 32f, 0);
                                Singleton<GameController>.Instance.CurrentLine.gameObject.transform.rotation = Quaternion.Euler(euler);
                            }
                        }
                        

                        if (Singleton<AudioManager>.Instance.SoundOn)
                        {
                            // Word.Length is read before this letter is appended, so the clip
                            // index equals the number of letters already in the word.
                            Singleton<AudioManager>.Instance.PlayClip(Singleton<GameController>.Instance.Word.Length);
                        }

                        iTween.PunchScale(hit.transform.gameObject, new Vector3(1.05f, 1.05f, 1), 0.5f);
                        string letter = hit.transform.gameObject.GetComponent<LetterBox>().Letter;
                        Singleton<GameController>.Instance.Word += letter;
                        Singleton<GameController>.Instance.startLine(hit.transform.gameObject.GetComponent<LetterBox>().index);
                    }

                    else if (Singleton<GameController>.Instance.CurrentLine != null && Singleton<GameController>.Instance.usedLetters.Contains(hit.transform.gameObject)
                && Singleton<GameController>.Instance.usedLetters.Count >= 2)
                    {
                        List<Line> arr = Singleton<GameController>.Instance.linesArr;
                        // Only the tile where the newest recorded line starts triggers the undo,
                        // so the path shrinks one tile at a time.
                        if (arr.Count > 0 && arr[arr.Count - 1].startIndex == hit.transform.gameObject.GetComponent<LetterBox>().index)
                        {
                            // Undo order: close the live line, delete and remove the newest
                            // recorded line, drop the last character and its count, restart the
                            // live line from the hit tile, then drop the newest used tile so it
                            // can be chosen again.
                            Singleton<GameController>.Instance.endLine();
                            Singleton<GameController>.Instance.DeleteLine(arr[arr.Count - 1]);
                            arr.RemoveAt(arr.Count - 1);
                            Singleton<GameController>.Instance.DeleteLastChar();
                            Singleton<GameController>.Instance.howManyCollected -= 1;
                            Singleton<GameController>.Instance.startLine(hit.transform.gameObject.GetComponent<LetterBox>().index);
                            Singleton<GameController>.Instance.usedLetters.RemoveAt(Singleton<GameController>.Instance.usedLetters.Count - 1);
                        }
                    }
                }
            }
        }
    }
}
