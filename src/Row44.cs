/*
 * Fourth reel, started by HandlePulled4, with the same scroll and stop logic as the other reels
 * and a strip containing "bar" and "wild". Rotate moves the transform down in 0.75 steps with a
 * wrap at -6.5, slows down in stages, then converts the final height into four line symbols before
 * setting rowStopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row44 : MonoBehaviour
{
      int randomValue;
    float timeInterval;
    public bool rowStopped;
    public string stoppedSlot;

    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;
    // Start is called before the first frame update
    void Start()
    {
        // Idle at start, so the controller treats this reel as stopped until a pull.
        rowStopped = true;
        //listen for a message to be sent
        GameControlFruits.HandlePulled4 += new Action(StartRotating);
    }
    void StartRotating()
    {
         stoppedSlot = "";
         stoppedSlot2 = "";
         stoppedSlot3 = "";
         stoppedSlot4 = "";
        // Rotate is started by its string name. The slots are blanked first, so the previous
        // spin's symbols are not reused.
        StartCoroutine("Rotate");
    }
    IEnumerator Rotate()
    {
        rowStopped = false;
        timeInterval = 0.025f;
        for (int i = 0; i < 40; i++)
        {
            // At or below -6.5 the reel resets to 7, and the step then brings it to 6.25, the top
            // of its 18-height cycle.
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }

        // Range excludes 100, so the value is 60 to 99, and the bump makes it even. Each 0.75 step
        // is half a symbol spacing, so an even count ends on a symbol height rather than between
        // two.
        randomValue = UnityEngine.Random.Range(60,100);

        if (randomValue % 2 == 1)
        {
            randomValue++;
        }

        for (int i = 0; i < randomValue; i++)
        {
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            // Delay stages follow rounded fractions of the count. With 90 steps: 0.05 s after step
            // 23 (22.5 rounds to 22), 0.1 s after 45, 0.15 s after 68 (67.5 rounds to 68), 0.2 s
            // after 86 (85.5 rounds to 86).
            if (i > Mathf.RoundToInt(randomValue * 0.25f))
            {
                timeInterval = 0.05f;
            }
            if (i > Mathf.RoundToInt(randomValue * 0.5f))
            {
                timeInterval = 0.1f;
            }
            if (i > Mathf.RoundToInt(randomValue * 0.75f))
            {
                timeInterval = 0.15f;
            }
            if (i > Mathf.RoundToInt(randomValue * 0.95f))
            {
                timeInterval = 0.2f;
            }
            yield return new WaitForSeconds(timeInterval);
        }
      
        // Matched with exact equality, valid because all heights are multiples of 0.25. Each
        // branch one height up shifts this reel's four-symbol window by one strip entry.
        if (transform.position.y == -6.5f)
       {
            stoppedSlot = "lemon";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "cherries";
        }
       else if (transform.position.y == -5f)
       {
            stoppedSlot = "melon";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "seven";
       }
       else if (transform.position.y == -3.5f)
       {
            stoppedSlot = "grapes";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "bar";
       }
       else if (transform.position.y == -2f)
       {
            stoppedSlot = "cherries";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "bar";
            stoppedSlot4 = "peach";
       }
       else if (transform.position.y == -0.5f)
       {
            stoppedSlot = "seven";
            stoppedSlot2 = "bar";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "wild";
        }
       else if (transform.position.y == 1f)
        {
            stoppedSlot = "bar";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "diamond";
       }
       else if (transform.position.y == 2.5f)
       {
            stoppedSlot = "peach";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "dominos";
       }
       else if (transform.position.y == 4f)
       {
            stoppedSlot = "wild";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "lemon";
       }
       else if (transform.position.y == 5.5f)
       {
            stoppedSlot = "diamond";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "melon";
       }
       else if (transform.position.y == 7f)
       {
            stoppedSlot = "dominos";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "grapes";
       }
       // Set after the symbols so the controller's settlement reads the completed fields.
       rowStopped = true;

    }
    void OnDestroy()
    {
        // Removes the handler from the static event when the reel is destroyed, so no call reaches
        // a dead instance.
        GameControlFruits.HandlePulled4 -= new Action(StartRotating);
    }
}
