using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row22 : MonoBehaviour
{
    int randomValue;
    float timeInterval;
    public bool rowStopped;
    public string stoppedSlot;

    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;
    void Start()
    {
        // Idle until the first pull. The handler is attached to the static event and removed again
        // in OnDestroy.
        rowStopped = true;
        //listen for a message to be sent
        GameControlFruits.HandlePulled2 += new Action(StartRotating);
    }
    void StartRotating()
    {
        stoppedSlot = "";
        stoppedSlot2 = "";
        stoppedSlot3 = "";
        stoppedSlot4 = "";
        // Rotate is started by name. Blanking the slots first means no stale symbols survive into
        // the next spin.
        StartCoroutine("Rotate");
    }
    IEnumerator Rotate()
    {
        rowStopped = false;
        timeInterval = 0.025f;
        for (int i = 0; i < 40; i++)
        {
            // Reaching -6.5 or lower resets to 7 before the step, so the reel cycles through 18
            // heights, from 6.25 down to -6.5.
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }

        // The upper bound of 100 is excluded, giving 60 to 99. Bumping odd values keeps the total
        // step count even, so the reel stops on a 1.5-spaced height that one of the branches below
        // tests.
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
            // The thresholds are rounded fractions of the count. With 60 steps, the delay rises
            // after steps 15, 30, 45 and 57.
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

       
        // Heights are exact multiples of 0.25, so == matches them. From -6.5 upward, each branch
        // moves the window one entry along this reel's strip.
        if (transform.position.y == -6.5f)
       {
        stoppedSlot = "cherries";
        stoppedSlot2 = "wild";
        stoppedSlot3 = "seven";
        stoppedSlot4 = "peach";
        }
       else if (transform.position.y == -5f)
       {
        stoppedSlot = "wild";
        stoppedSlot2 = "seven";
        stoppedSlot3 = "peach";
        stoppedSlot4 = "dominos";
       }
       else if (transform.position.y == -3.5f)
       {
        stoppedSlot = "seven";
        stoppedSlot2 = "peach";
        stoppedSlot3 = "dominos";
        stoppedSlot4 = "sfiha";
       }
       else if (transform.position.y == -2f)
       {
        stoppedSlot = "peach";
        stoppedSlot2 = "dominos";
        stoppedSlot3 = "sfiha";
        stoppedSlot4 = "melon";
       }
       else if (transform.position.y == -0.5f)
       {
        stoppedSlot = "dominos";
        stoppedSlot2 = "sfiha";
        stoppedSlot3 = "melon";
        stoppedSlot4 = "bell";
       }
       else if (transform.position.y == 1f)
        {
        stoppedSlot = "sfiha";
        stoppedSlot2 = "melon";
        stoppedSlot3 = "bell";
        stoppedSlot4 = "diamond";
       }
       else if (transform.position.y == 2.5f)
       {
        stoppedSlot = "melon";
        stoppedSlot2 = "bell";
        stoppedSlot3 = "diamond";
        stoppedSlot4 = "lemon";
       }
       else if (transform.position.y == 4f)
       {
        stoppedSlot = "bell";
        stoppedSlot2 = "diamond";
        stoppedSlot3 = "lemon";
        stoppedSlot4 = "cherries";
       }
       else if (transform.position.y == 5.5f)
       {
        stoppedSlot = "diamond";
        stoppedSlot2 = "lemon";
        stoppedSlot3 = "cherries";
        stoppedSlot4 = "wild";
       }
       else if (transform.position.y == 7f)
       {
        stoppedSlot = "lemon";
        stoppedSlot2 = "cherries";
        stoppedSlot3 = "wild";
        stoppedSlot4 = "seven";
       }
       // Raised only after the slots are set, because the controller scores as soon as every reel
       // reports stopped.
       rowStopped = true;

    }
        void OnDestroy()
    {
        // Unsubscribes from the static event so it holds no handler from a destroyed reel.
        GameControlFruits.HandlePulled2 -= new Action(StartRotating);
    }
}
