/*
 * Animates one vertical reel and reports which symbols it stopped on. When the controller raises
 * HandlePulled5, StartRotating clears the four line results and starts Rotate. Rotate sets
 * rowStopped to false and scrolls the row down in 0.75 steps, wrapping at the bottom: first 40
 * fast steps, then a random even number of steps with growing pauses. The final height selects the
 * symbols for stoppedSlot through stoppedSlot4. rowStopped becomes true only after those are set,
 * so a reader waiting on it sees the new symbols.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Row55 : MonoBehaviour
{
    private int randomValue; // Determines how long the rotation is
    private float timeInterval; // Determines when to slow down the rotation

    public bool rowStopped;
    public string stoppedSlot;

    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;


    // Start is called before the first frame update
    private void Start()
    {
        // Starting as stopped lets a controller that waits for every row to be stopped allow the
        // first spin.
        rowStopped = true;
        GameControlFruits.HandlePulled5 += StartRotating;

    }

    void StartRotating()
    {
        // Clearing first means a stop at a height not listed below leaves the slots empty rather
        // than holding the previous spin's symbols.
        stoppedSlot = "";
        stoppedSlot2 = "";
        stoppedSlot3 = "";
        stoppedSlot4 = "";
        StartCoroutine("Rotate");
    }

    IEnumerator Rotate()
    {
        rowStopped = false;

        timeInterval = 0.025f;

        // Rotate
        for (int i = 0; i < 40; i++)
        {
            // At or below -6.5 the row jumps to 7 before stepping, landing on 6.25, so it cycles
            // through 18 steps between 6.25 and -6.5.
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }

            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }

        // Start gradual stopping
        randomValue = Random.Range(60, 100);

        // Random.Range with ints excludes 100, so the value is 60 to 99; odd values move up,
        // giving an even 60 to 100. With 40 fast steps that makes an even total, and two 0.75
        // steps equal the 1.5 spacing of the heights tested below, so a row starting on one of
        // them also stops on one.
        if (randomValue % 2 == 1)
        {
            randomValue = randomValue + 1;
        }

        // Gradual stopping
        for (int i = 0; i < randomValue; i++)
        {
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }

            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            // The checks run in order and later ones overwrite earlier ones. For 80 steps the
            // thresholds are 20, 40, 60 and 76: steps 0–20 wait 0.025 s, 21–40 wait 0.05, 41–60
            // wait 0.1, 61–76 wait 0.15 and 77–79 wait 0.2.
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
        
        // Checks the four lines below each symbol when stopped
        // It save the value for each individual symbol in each of these lines
        if (transform.position.y == -6.5)
        {
            stoppedSlot = "seven";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "cherries";
        }
        else if (transform.position.y == -5)
        {
            stoppedSlot = "wild";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "grapes";
        }
        else if (transform.position.y == -3.5)
        {
            stoppedSlot = "diamond";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "sfiha";
        }
        else if (transform.position.y == -2)
        {
            stoppedSlot = "cherries";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "peach";
        }
        else if (transform.position.y == -0.5)
        {
            stoppedSlot = "grapes";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "melon";
        }
        else if (transform.position.y == 1f)
        {
            stoppedSlot = "sfiha";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "lemon";
        }
        else if (transform.position.y == 2.5)
        {
            stoppedSlot = "peach";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "dominos";
        }
        else if (transform.position.y == 4)
        {
            stoppedSlot = "melon";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "seven";
        }
        else if (transform.position.y == 5.5)
        {
            stoppedSlot = "lemon";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "wild";
        }
        else if (transform.position.y == 7)
        {
            stoppedSlot = "dominos";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "diamond";
        }

        // Set that row has stopped to true
        rowStopped = true;
    }


    void OnDestroy()
    {
        // Unsubscribe from the event when the object is destroyed
        GameControlFruits.HandlePulled5 -= StartRotating;
    }
}
