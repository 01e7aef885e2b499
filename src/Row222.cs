/*
 * Spins a reel each time GameControlVegas.HandlePulled2 fires. Start subscribes StartRotating,
 * which clears the four result strings and launches the Rotate coroutine. Rotate moves the
 * transform down in 0.75-unit steps that wrap around, first quickly and then over a random number
 * of slowing steps. It then maps the resting height to four symbol names. rowStopped stays false
 * from the start of the spin until those strings are filled.
 */
using System;
using UnityEngine;
using System.Collections;

public class Row222 : MonoBehaviour {

    private int randomValue;
    private float timeInterval;
    public bool rowStopped;
    /// <summary>
    /// stoppedSlot is the symbol for the resting height, and stoppedSlot2 to stoppedSlot4 are the
    /// next three symbols on the strip. All four are empty while a spin runs.
    /// </summary>
    public string stoppedSlot;
    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;

    // Use this for initialization
    void Start() {
        rowStopped = true;
        GameControlVegas.HandlePulled2 += StartRotating;
    }

    void StartRotating() {
        stoppedSlot = "";
        stoppedSlot2 = "";
        stoppedSlot3 = "";
        stoppedSlot4 = "";
        StartCoroutine("Rotate");
    }

    IEnumerator Rotate() {
        rowStopped = false;
        timeInterval = 0.025f;
        for (int i = 0; i < 40; i++) {
            if (transform.position.y <= -6.5f) {
                transform.position = new Vector2(transform.position.x, 7);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }
        // Range(60, 100) gives 60 to 99, and bumping odd values makes the count an even number
        // from 60 to 100. Together with the 40 fast steps the total is even, so a reel that starts
        // on a 1.5-spaced height also ends on one.
        randomValue = UnityEngine.Random.Range(60, 100);
        if (randomValue % 2 == 1) {
            randomValue++;
        }
        for (int i = 0; i < randomValue; i++) {
            if (transform.position.y <= -6.5f) {
                transform.position = new Vector2(transform.position.x, 7);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            // Later checks overwrite earlier ones, so they must stay in rising order. For
            // randomValue 80 the cut-offs are 20, 40, 60 and 76, so the wait becomes 0.05 s after
            // step 20 and reaches 0.2 s after step 76.
            if (i > Mathf.RoundToInt(randomValue * 0.25f)) {
                timeInterval = 0.05f;
            }
            if (i > Mathf.RoundToInt(randomValue * 0.5f)) {
                timeInterval = 0.1f;
            }
            if (i > Mathf.RoundToInt(randomValue * 0.75f)) {
                timeInterval = 0.15f;
            }
            if (i > Mathf.RoundToInt(randomValue * 0.95f)) {
                timeInterval = 0.2f;
            }
            yield return new WaitForSeconds(timeInterval);
        }

        // 0.75 and every height tested here are exact binary fractions, so == holds on grid
        // heights. An off-grid height matches no branch, and the four strings stay empty.
        if (transform.position.y == -6.5f) {
            stoppedSlot = "cherries";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "peach";
        } else if (transform.position.y == -5) {
            stoppedSlot = "wild";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "dominos";
        } else if (transform.position.y == -3.5f) {
            stoppedSlot = "seven";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "sfiha";
        } else if (transform.position.y == -2) {
            stoppedSlot = "peach";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "melon";
        } else if (transform.position.y == -0.5f) {
            stoppedSlot = "dominos";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "bell";
        } else if (transform.position.y == 1) {
            stoppedSlot = "sfiha";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "bell";
            stoppedSlot4 = "diamond";
        } else if (transform.position.y == 2.5f) {
            stoppedSlot = "melon";
            stoppedSlot2 = "bell";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "lemon";
        } else if (transform.position.y == 4) {
            stoppedSlot = "bell";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "cherries";
        } else if (transform.position.y == 5.5f) {
            stoppedSlot = "diamond";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "wild";
        } else if (transform.position.y == 7) {
            stoppedSlot = "lemon";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "seven";
        }
        
        rowStopped = true;
    }

    void OnDestroy() {
        GameControlVegas.HandlePulled2 -= StartRotating;
    }
}
