/*
 * Drives one reel from GameControlVegas.HandlePulled3, where each pull clears the four symbol
 * strings and starts Rotate by name. The coroutine runs 40 steps 0.025 s apart, then an even
 * random number of steps whose wait grows in four stages. Throughout, it wraps the transform from
 * the bottom back to the top. Its final height picks four consecutive symbols from a ten-symbol
 * strip, and only then does rowStopped turn true.
 */
using System;
using UnityEngine;
using System.Collections;

public class Row333 : MonoBehaviour {

    private int randomValue;
    private float timeInterval;
    public bool rowStopped;
    public string stoppedSlot;
    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;

    // Use this for initialization
    void Start() {
        rowStopped = true;
        // The handler is added in Start, so a pull raised before this component's first frame does
        // not spin it. OnDestroy removes it again from the type-level handler list.
        GameControlVegas.HandlePulled3 += StartRotating;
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
            // A height at or below -6.5 is moved to 7 before the step, so -6.5 becomes 6.25. The
            // 13.5 jump equals 18 steps of 0.75, which keeps the reel on the same grid.
            if (transform.position.y <= -6.5f) {
                transform.position = new Vector2(transform.position.x, 7);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }
        randomValue = UnityEngine.Random.Range(60, 100);
        if (randomValue % 2 == 1) {
            randomValue++;
        }
        for (int i = 0; i < randomValue; i++) {
            if (transform.position.y <= -6.5f) {
                transform.position = new Vector2(transform.position.x, 7);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            // With randomValue 60 the cut-offs round to 15, 30, 45 and 57. Steps 0 to 15 still
            // wait the 0.025 s left over from the fast phase, then the wait becomes 0.05, 0.1,
            // 0.15 and 0.2 s from steps 16, 31, 46 and 58.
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

        // Heights 1.5 apart map onto the strip dominos, bell, sfiha, lemon, melon, seven, grapes,
        // wild, bar, peach. Each higher branch starts one symbol later and wraps back to the start
        // of the strip.
        if (transform.position.y == -6.5f) {
            stoppedSlot = "dominos";
            stoppedSlot2 = "bell";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "lemon";
        } else if (transform.position.y == -5) {
            stoppedSlot = "bell";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "melon";
        } else if (transform.position.y == -3.5f) {
            stoppedSlot = "sfiha";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "seven";
        } else if (transform.position.y == -2) {
            stoppedSlot = "lemon";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "grapes";
        } else if (transform.position.y == -0.5f) {
            stoppedSlot = "melon";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "wild";
        } else if (transform.position.y == 1) {
            stoppedSlot = "seven";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "bar";
        } else if (transform.position.y == 2.5f) {
            stoppedSlot = "grapes";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "bar";
            stoppedSlot4 = "peach";
        } else if (transform.position.y == 4) {
            stoppedSlot = "wild";
            stoppedSlot2 = "bar";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "dominos";
        } else if (transform.position.y == 5.5f) {
            stoppedSlot = "bar";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "bell";
        } else if (transform.position.y == 7) {
            stoppedSlot = "peach";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "bell";
            stoppedSlot4 = "sfiha";
        }

        rowStopped = true;
    }

    void OnDestroy() {
        GameControlVegas.HandlePulled3 -= StartRotating;
    }
}
