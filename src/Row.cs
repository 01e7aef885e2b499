/*
 * Animates one slot reel and records the four symbols it stops on. Start subscribes StartRotating
 * to GameControl's static HandlePulled event. Each pull clears the stoppedSlot strings and starts
 * Rotate, which steps the reel down 0.75 units at a time, wrapping from -6.5 to 7: 40 fast steps
 * first, then a random even count that slows toward the end. The final y picks the symbols, and
 * rowStopped stays false until they are written.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row : MonoBehaviour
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
        rowStopped = true;
        GameControl.HandlePulled += StartRotating;
    }

    /// <summary>
    /// Clearing first means a final y that matches no case leaves all four strings empty. Nothing
    /// here checks rowStopped, so a pull during a spin starts a second Rotate.
    /// </summary>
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
        for(int i = 0; i < 40; i++){
            // The wrap adds 13.5, which is nine 1.5 spacings, so the reel stays on the same symbol
            // grid.
            if(transform.position.y <= -6.5f){
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            yield return new WaitForSeconds(timeInterval);
        }
        // Range(60, 100) with ints returns 60–99; bumping odd values gives an even 60–100, so
        // together with the 40 fast steps the reel moves a whole number of 1.5 spacings.
        randomValue = Random.Range(60,100);
        if(randomValue % 2 == 1){
            randomValue++;
        }

        for(int i = 0; i < randomValue; i++){
            if(transform.position.y <= -6.5f){
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            // Later checks override earlier ones. Example: randomValue 80 gives thresholds 20, 40,
            // 60 and 76, so steps 21–40 wait 0.05 s, 41–60 wait 0.1 s, 61–76 wait 0.15 s and 77–79
            // wait 0.2 s.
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

        // Exact float equality works because 0.75 and these y values are exact binary fractions,
        // provided the reel starts on this grid.
        if(transform.position.y == -6.5f){
            stoppedSlot = "diamond";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "bell";
        }else if(transform.position.y == -5f){
            stoppedSlot = "dominos";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "bell";
            stoppedSlot4 = "seven";
        }else if(transform.position.y == -3.5f){
            stoppedSlot = "melon";
            stoppedSlot2 = "bell";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "cherries";
        }else if(transform.position.y == -2f){
            stoppedSlot = "bell";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "lemon";
        }else if(transform.position.y == -0.5f){
            stoppedSlot = "seven";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "grapes";
        }else if(transform.position.y == 1f){
            stoppedSlot = "cherries";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "peach";
        }else if(transform.position.y == 2.5f){
            stoppedSlot = "lemon";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "sfiha";
        }else if(transform.position.y == 4f){
            stoppedSlot = "grapes";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "diamond";
        }else if(transform.position.y == 5.5f){
            stoppedSlot = "peach";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "dominos";
        }else if(transform.position.y == 7f){
            stoppedSlot = "sfiha";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "melon";
        }
        rowStopped = true;
    }

    /// <summary>
    /// Removes the handler from the static event so a later pull does not call into a destroyed
    /// row.
    /// </summary>
    void OnDestroy(){
        GameControl.HandlePulled -= StartRotating;
    }
}
