/*
 * Controls a reel started by GameControl's static HandlePulled4 event, and its four resulting
 * symbol names sit in the public stoppedSlot fields. Each spin clears those fields, then Rotate
 * moves the reel down 0.75 units per step, wrapping from -6.5 to 7. It spends one fast second
 * before a random even-length run whose delay rises in four stages. The y where it halts picks the
 * symbols, and rowStopped marks when they are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row4 : MonoBehaviour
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
        GameControl.HandlePulled4 += StartRotating;
    }

    /// <summary>
    /// Starts a new coroutine without checking rowStopped, so a pull during a spin runs two Rotate
    /// loops on the same transform.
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
        // Wrapping happens before the step, so a reel sitting at -6.5 reappears at 6.25 after this
        // step.
        for(int i = 0; i < 40; i++){
            if(transform.position.y <= -6.5f){
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            yield return new WaitForSeconds(timeInterval);
        }
        // Random.Range(60, 100) excludes 100; the odd-to-even bump gives 60–100 and keeps the
        // total step count even.
        randomValue = Random.Range(60,100);
        if(randomValue % 2 == 1){
            randomValue++;
        }

        for(int i = 0; i < randomValue; i++){
            if(transform.position.y <= -6.5f){
                transform.position = new Vector2(transform.position.x, 7f);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);

            // Example: randomValue 64 gives thresholds 16, 32, 48 and 61, so steps 17–32 wait 0.05
            // s, 33–48 wait 0.1 s, 49–61 wait 0.15 s and 62–63 wait 0.2 s.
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

        // Equality needs y exactly on the 1.5 grid, and 0.75 steps keep it exact in binary floats.
        // Each case is the previous window moved one symbol along a cycle of ten.
        if(transform.position.y == -6.5f){
            stoppedSlot = "lemon";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "cherries";
        }else if(transform.position.y == -5f){
            stoppedSlot = "melon";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "seven";
        }else if(transform.position.y == -3.5f){
            stoppedSlot = "grapes";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "bar";
        }else if(transform.position.y == -2f){
            stoppedSlot = "cherries";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "bar";
            stoppedSlot4 = "peach";
        }else if(transform.position.y == -0.5f){
            stoppedSlot = "seven";
            stoppedSlot2 = "bar";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "wild";
        }else if(transform.position.y == 1f){
            stoppedSlot = "bar";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "diamond";
        }else if(transform.position.y == 2.5f){
            stoppedSlot = "peach";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "dominos";
        }else if(transform.position.y == 4f){
            stoppedSlot = "wild";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "lemon";
        }else if(transform.position.y == 5.5f){
            stoppedSlot = "diamond";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "melon";
        }else if(transform.position.y == 7f){
            stoppedSlot = "dominos";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "grapes";
        }
        rowStopped = true;
    }

    /// <summary>
    /// The static event outlives this component, so the handler is removed here.
    /// </summary>
    void OnDestroy(){
        GameControl.HandlePulled4 -= StartRotating;
    }
}
