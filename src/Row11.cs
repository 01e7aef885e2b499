using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Row11 : MonoBehaviour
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
        // Starts idle, so the controller sees no spin in progress before the first pull.
        rowStopped = true;
        //listen for a message to be sent
        GameControlFruits.HandlePulled += new Action(StartRotating);
    }

    void StartRotating()
    {
         stoppedSlot = "";
         stoppedSlot2 = "";
         stoppedSlot3 = "";
         stoppedSlot4 = "";
        // Started by its string name, so renaming Rotate breaks this without a compile error.
        StartCoroutine("Rotate");
    }

    IEnumerator Rotate()
    {
        rowStopped = false;
        timeInterval = 0.025f;
        for (int i = 0; i < 40; i++)
        {
            // Wrap: at or below -6.5 the reel jumps to 7, and the step below then leaves it at
            // 6.25.
            if (transform.position.y <= -6.5f)
            {
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }

        // Range(60, 100) gives 60 to 99, and odd values are bumped, leaving an even count from 60
        // to 100. Each step is 0.75, half of the 1.5 spacing between the heights tested below, so
        // an even count lands on one of them. Example: from -5, two steps reach -6.5, while one
        // would leave -5.75, which no branch matches.
        randomValue = UnityEngine.Random.Range(60, 100);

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
            // Later tests override earlier ones, so the delay grows in stages. Example with 80
            // steps: 0.025 s up to step 20, then 0.05 s, 0.1 s after 40, 0.15 s after 60 and 0.2 s
            // after 76.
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

       // Exact float comparison works because every height reached is a multiple of 0.25, which a
       // float stores exactly, provided the reel starts on such a height. Each 1.5 rise moves the
       // four-symbol window one entry along the strip.
       if (transform.position.y == -6.5f)
       {
            stoppedSlot = "diamond";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "bell";
           
       }
       else if (transform.position.y == -5f)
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

        // Set last, after the slots, so the controller never reads blank fields once this is true.
        rowStopped = true;
    }

    void OnDestroy()
    {
        // A static event keeps a reference to this instance, so the handler is removed here to
        // stop a destroyed reel being called. A new Action over the same method compares equal, so
        // -= finds it.
        GameControlFruits.HandlePulled -= new Action(StartRotating);
    }
}
