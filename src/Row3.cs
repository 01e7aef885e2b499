/*
 * Spins a reel on GameControl.HandlePulled3 and leaves four symbol names behind. StartRotating
 * wipes the old names and starts Rotate by name. Rotate shifts the transform down in 0.75 steps
 * and wraps at -6.5 back to 7, running 40 quick steps and then a random even number of
 * progressively slower ones. Its final y selects the symbols and sets rowStopped, which stays
 * false for the whole spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row3 : MonoBehaviour
{
    private int randomValue;
    private float timeInterval;

    public bool rowStopped;
    public string stoppedSlot;
    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;
    // Start is called before the first frame update
    void Start()
    {
        // Idle at start, so the row reads as stopped before the first pull.
        rowStopped = true;
        GameControl.HandlePulled3 += StartRotating;
    }

    private void StartRotating()
    {
      stoppedSlot = "";
      stoppedSlot2 = "";
      stoppedSlot3 = "";
      stoppedSlot4 = "";
        StartCoroutine("Rotate");
    }
    
    IEnumerator Rotate(){
        rowStopped = false;

        timeInterval = 0.025f;
        // Assigning a Vector2 to position also zeroes z. The 13.5 wrap jump equals nine 1.5
        // spacings, which keeps the reel on its symbol grid.
        for(int i = 0; i < 40; i++){
            if(transform.position.y <= -6.5f){
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            yield return new WaitForSeconds(timeInterval);
        }
        // Example: a draw of 99 becomes 100 steps, giving 140 in all; that even count moves y by
        // whole 1.5 spacings.
        randomValue = Random.Range(60,100);
        if(randomValue % 2 == 1){
            randomValue++;
        }

        for(int i = 0; i < randomValue; i++){
            if(transform.position.y <= -6.5f){
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            // With randomValue 100 the thresholds are 25, 50, 75 and 95. Each later check
            // overrides the earlier ones, so the last four steps wait 0.2 s.
            if(i > Mathf.RoundToInt(randomValue * 0.25f)){
                timeInterval = 0.05f;
            }
            if(i > Mathf.RoundToInt(randomValue * 0.5f)){
                timeInterval = 0.1f;
            }
            if(i > Mathf.RoundToInt(randomValue * 0.75f)){
                timeInterval = 0.15f;
            }
            if(i > Mathf.RoundToInt(randomValue * 0.95f)){
                timeInterval = 0.2f;
            }

            yield return new WaitForSeconds(timeInterval);
        }

        // Exact comparisons hold because 0.75 and these y values are exact in binary floating
        // point. Off-grid positions match nothing and leave the strings empty.
        if(transform.position.y == -6.5f){
            stoppedSlot = "dominos";
            stoppedSlot2 = "bell";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "lemon";
        }else if(transform.position.y == -5f){
            stoppedSlot = "bell";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "melon";
        }else if(transform.position.y == -3.5f){
            stoppedSlot = "sfiha";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "seven";
        }else if(transform.position.y == -2f){
            stoppedSlot = "lemon";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "grapes";
        }else if(transform.position.y == -0.5f){
            stoppedSlot = "melon";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "wild";
        }else if(transform.position.y == 1f){
            stoppedSlot = "seven";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "bar";
        }else if(transform.position.y == 2.5f){
            stoppedSlot = "grapes";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "bar";
            stoppedSlot4 = "peach";
        }else if(transform.position.y == 4f){
            stoppedSlot = "wild";
            stoppedSlot2 = "bar";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "dominos";
        }else if(transform.position.y == 5.5f){
            stoppedSlot = "bar";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "bell";
        }else if(transform.position.y == 7f){
            stoppedSlot = "peach";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "bell";
            stoppedSlot4 = "sfiha";
        }
        rowStopped = true;
    }

    /// <summary>
    /// Detaches from the static event so later pulls skip this destroyed reel.
    /// </summary>
    void OnDestroy(){
        GameControl.HandlePulled3 -= StartRotating;
    }
}
