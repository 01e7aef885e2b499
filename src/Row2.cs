/*
 * Drives a reel started by GameControl's static HandlePulled2 event. The handler empties the four
 * result strings and launches Rotate, which lowers the reel 0.75 units per step and jumps it back
 * to y = 7 once it reaches -6.5. About one second of fast steps is followed by a random, gradually
 * slowing run. When motion ends, the exact y is matched to a window of four symbols and rowStopped
 * flips back to true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row2 : MonoBehaviour
{
    private int randomValue;
    private float timeInterval;

    /// <summary>
    /// False only while Rotate runs; it is set true again after the result strings.
    /// </summary>
    public bool rowStopped;
    public string stoppedSlot;
    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;
    // Start is called before the first frame update
   void Start()
    {
        rowStopped = true;
        GameControl.HandlePulled2 += StartRotating;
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
        // 40 steps × 0.025 s give one second of fast spin before the random stretch.
        for(int i = 0; i < 40; i++){
            if(transform.position.y <= -6.5f){
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            yield return new WaitForSeconds(timeInterval);
        }
        // The int maximum is exclusive, so the draw is 60–99. Odd counts are raised by one so the
        // total step count stays even and the reel halts on a whole 1.5 spacing.
        randomValue = Random.Range(60,100);
        if(randomValue % 2 == 1){
            randomValue++;
        }

        for(int i = 0; i < randomValue; i++){
            if(transform.position.y <= -6.5f){
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            // Example: randomValue 60 gives thresholds 15, 30, 45 and 57, so the wait grows to
            // 0.05 s after step 15, 0.1 s after 30, 0.15 s after 45, and 0.2 s for steps 58–59.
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

        // Each higher stop shifts the four-symbol window one place along a ten-symbol cycle; a y
        // off these values keeps the empty strings.
        if(transform.position.y == -6.5f){
            stoppedSlot = "cherries";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "peach";
        }else if(transform.position.y == -5f){
            stoppedSlot = "wild";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "dominos";
        }else if(transform.position.y == -3.5f){
            stoppedSlot = "seven";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "sfiha";
        }else if(transform.position.y == -2f){
            stoppedSlot = "peach";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "melon";
        }else if(transform.position.y == -0.5f){
            stoppedSlot = "dominos";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "bell";
        }else if(transform.position.y == 1f){
            stoppedSlot = "sfiha";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "bell";
            stoppedSlot4 = "diamond";
        }else if(transform.position.y == 2.5f){
            stoppedSlot = "melon";
            stoppedSlot2 = "bell";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "lemon";
        }else if(transform.position.y == 4f){
            stoppedSlot = "bell";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "cherries";
        }else if(transform.position.y == 5.5f){
            stoppedSlot = "diamond";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "wild";
        }else if(transform.position.y == 7f){
            stoppedSlot = "lemon";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "seven";
        }
        rowStopped = true;
    }

    /// <summary>
    /// Unsubscribing matters because the static event would otherwise still hold this handler after
    /// the row is gone.
    /// </summary>
    void OnDestroy(){
        GameControl.HandlePulled2 -= StartRotating;
    }
}
