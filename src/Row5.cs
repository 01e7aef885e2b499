/*
 * Moves one reel column down whenever GameControl raises HandlePulled5, then reports which symbols
 * it stopped on. Start subscribes StartRotating to that static event. StartRotating clears the
 * four result strings and launches Rotate, which steps the transform down in units of 0.75 with
 * wrap-around and then reads its final height. rowStopped is false only while Rotate runs, so
 * other code can poll it before reading the stoppedSlot fields.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Row5 : MonoBehaviour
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
        rowStopped = true;
         GameControl.HandlePulled5 += StartRotating;
    
    }

    /// <summary>
    /// Clears the results first so no reader sees the previous spin's symbols during this one.
    /// </summary>
    void StartRotating()
    {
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

        // The fixed fast phase is 40 steps of 0.75 taken 0.025 s apart, so the reel travels 30
        // units.
        for (int i = 0; i < 40; i++)
        {
            // At -6.5 or lower the reel jumps to 7, and the step right after it puts the reel at
            // 6.25.
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - .75f);
            yield return new WaitForSeconds(timeInterval);
        }

        // The int overload of Range excludes 100, so this yields 60 to 99. Odd values are bumped
        // up by one, which gives an even count from 60 to 100. With the 40 fixed steps the total
        // stays even, so the travel is a multiple of 1.5, the spacing of the heights checked
        // below.
        randomValue = UnityEngine.Random.Range(60, 100);
        if (randomValue % 2 == 1)
        {
            randomValue = randomValue + 1;
        }

        for (int i = 0; i < randomValue; i++)
        {
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }

            transform.position = new Vector2(transform.position.x, transform.position.y - .75f);

            // All four checks run on every step, so the last threshold passed wins. For
            // randomValue 80 the wait is 0.025 s up to i 20, then 0.05, 0.1 after 40, 0.15 after
            // 60 and 0.2 after 76.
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

        // Each matched height names four consecutive symbols. If no height matches, the strings
        // stay empty from StartRotating.
        if (transform.position.y == -6.5f)
        {
            stoppedSlot = "seven";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "cherries";

        }
        else if (transform.position.y == -5f)
        {
            stoppedSlot = "wild";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "grapes";
        }
        else if (transform.position.y == -3.5f)
        {
            stoppedSlot = "diamond";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "sfiha";
        }
        else if (transform.position.y == -2f)
        {
            stoppedSlot = "cherries";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "peach";
        }
        else if (transform.position.y == -.5f)
        {
            stoppedSlot = "grapes";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "melon";
        }
        else if (transform.position.y == 1)
        {

            stoppedSlot = "sfiha";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "lemon";
        }
        else if (transform.position.y == 2.5f)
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
        else if (transform.position.y == 5.5f)
        {
            stoppedSlot = "lemon";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "wild";

        }
        else if (transform.position.y == 7f)
        {
            stoppedSlot = "dominos";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "diamond";
        }
        rowStopped = true;
    }

     /// <summary>
     /// The event is static, so without this line a destroyed reel would still be called on the
     /// next pull.
     /// </summary>
     void OnDestroy()
    {
        // Unsubscribe from the event
        GameControl.HandlePulled5 -= StartRotating;
    }
}
