/*
 * Moves one reel down in 0.75 steps when GameControlVegas raises HandlePulled, wrapping from the
 * bottom to the top. It makes 40 fast steps, then an even random number of steps that slow toward
 * the end. The final y selects four consecutive names from a ten-symbol cycle for stoppedSlot to
 * stoppedSlot4. rowStopped tells the controller's Update when they can be read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row111 : MonoBehaviour
{
    private int randomValue;
    private float timeInterval;
    /// <summary>
    /// Start sets this true so the controller sees no spin before the first pull.
    /// </summary>
    public bool rowStopped;
    public string stoppedSlot;
    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;
    void Start()
    {
        rowStopped = true;
        GameControlVegas.HandlePulled += new System.Action(StartRotating);
    }

    void StartRotating()
    {
        // Cleared before each spin, so if the end position matches no case, no names from the last
        // spin remain.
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
        for (int i = 0; i < 40; i++)
        {
            // A reel at or below -6.5 jumps to 7 before its step, landing at 6.25.
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }
      
        // Range returns 60 to 99, and odd values are raised by one, so the count is an even number
        // from 60 to 100. For example, 73 becomes 74, and an even count moves the reel a whole
        // multiple of 1.5.
        randomValue = Random.Range(60, 100);
        if (randomValue % 2 == 1)
        {
            randomValue += 1;
        }
        for (int i = 0; i < randomValue; i++)
        {
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            // The reel slows in stages. For 80 steps, the delay rises to 0.05 after step 20, to
            // 0.1 after 40, to 0.15 after 60 and to 0.2 after 76.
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

        // Exact float comparisons against ten positions 1.5 apart. Each higher position shifts the
        // symbol cycle by one name.
        if(transform.position.y == -6.5f)
        {
            stoppedSlot = "diamond";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "bell";

        }
        else if(transform.position.y == -5f)
        {
            stoppedSlot = "dominos";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "bell";
            stoppedSlot4 = "seven";
        }
        else if (transform.position.y == -3.5f)
        {
            stoppedSlot = "melon";
            stoppedSlot2 = "bell";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "cherries";
        }
        else if (transform.position.y == -2f)
        {
            stoppedSlot = "bell";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "lemon";
        }
        else if (transform.position.y == -0.5f)
        {
            stoppedSlot = "seven";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "grapes";
        }
        else if (transform.position.y == 1f)
        {
            stoppedSlot = "cherries";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "peach";
        }
        else if (transform.position.y == 2.5f)
        {
            stoppedSlot = "lemon";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "sfiha";
        }
        else if (transform.position.y == 4f)
        {
            stoppedSlot = "grapes";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "diamond";
        }
        else if (transform.position.y == 5.5f)
        {
            stoppedSlot = "peach";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "dominos";
        }
        else if (transform.position.y == 7f)
        { 
            stoppedSlot = "sfiha";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "melon";
        }

        // The controller scores on the first frame where it sees all five reels' flags true.
        rowStopped = true;
    }

    void OnDestroy()
    {
        // A new delegate for the same method on the same instance compares equal, so this removes
        // the subscription made in Start.
        GameControlVegas.HandlePulled -= new System.Action(StartRotating); // Unsubscribe from the event
    }



    }
