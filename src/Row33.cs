using System;
using System.Collections.Generic;
using UnityEngine;

public class Row33 : MonoBehaviour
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
        // Starts idle so the controller's stopped test passes before the first pull.
        rowStopped = true;
        //listen for a message to be sent
        GameControlFruits.HandlePulled3 += new Action(StartRotating);
    }
    void StartRotating()
    {
        stoppedSlot = "";
         stoppedSlot2 = "";
         stoppedSlot3 = "";
         stoppedSlot4 = "";
        // Blanks all four slots before starting Rotate by name, so the coroutine must keep that
        // exact name.
        StartCoroutine("Rotate");
    }
    /// <summary>
    /// Written fully qualified because this file imports System.Collections.Generic but not
    /// System.Collections.
    /// </summary>
    System.Collections.IEnumerator Rotate()
    {
        rowStopped = false;
        timeInterval = 0.025f;
        for (int i = 0; i < 40; i++)
        {
            // Wraps at -6.5 to 7, and the step below then places the reel at 6.25.
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }

        // Yields 60 to 99, made even by the bump below. With the first loop's fixed 40 steps, the
        // total is even, so every stop lands on a 1.5-spaced height.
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
            // Each passed threshold overrides the earlier delay. With 100 steps, the delay becomes
            // 0.05 s after step 25, 0.1 s after 50, 0.15 s after 75 and 0.2 s after 95.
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
        // Exact equality holds because every 0.75 step keeps the height on a multiple of 0.25,
        // which a float represents exactly. Moving one branch up shifts the four symbols one strip
        // entry along.
        if (transform.position.y == -6.5f)
       {
            stoppedSlot = "dominos";
            stoppedSlot2 = "bell";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "lemon";
       }
       else if (transform.position.y == -5f)
       {
            stoppedSlot = "bell";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "melon";
        }
       else if (transform.position.y == -3.5f)
       {
            stoppedSlot = "sfiha";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "seven";
       }
       else if (transform.position.y == -2f)
       {
            stoppedSlot = "lemon";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "grapes";
       }
       else if (transform.position.y == -0.5f)
       {
            stoppedSlot = "melon";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "wild";
       }
       else if (transform.position.y == 1f)
        {
            stoppedSlot = "seven";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "bar";
       }
       else if (transform.position.y == 2.5f)
       {
            stoppedSlot = "grapes";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "bar";
            stoppedSlot4 = "peach";
       }
       else if (transform.position.y == 4f)
       {
            stoppedSlot = "wild";
            stoppedSlot2 = "bar";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "dominos";
       }
       else if (transform.position.y == 5.5f)
       {
            stoppedSlot = "bar";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "bell";
       }
       else if (transform.position.y == 7f)
       {
            stoppedSlot = "peach";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "bell";
            stoppedSlot4 = "sfiha";
       }
       // Comes after the slot assignment, so a stopped reel always exposes its final symbols.
       rowStopped = true;

    }
    void OnDestroy()
    {
        // Detaches from the static event, which would otherwise keep calling this handler after
        // the object is gone.
        GameControlFruits.HandlePulled3 -= new Action(StartRotating);
    }
}
