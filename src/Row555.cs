/*
 * Spins a reel when GameControlVegas.HandlePulled5 fires and records four symbols for its resting
 * height. Start marks the reel stopped and subscribes. StartRotating empties the result strings
 * and starts Rotate, which moves the transform down in wrapping 0.75-unit steps, fast at first and
 * then slower and slower, before reading the height. OnDestroy drops the subscription.
 */
using System;
using UnityEngine;
using System.Collections;

public class Row555 : MonoBehaviour {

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
        // The handler is attached here and detached in OnDestroy, so the type-level handler list
        // never keeps this destroyed component.
        GameControlVegas.HandlePulled5 += StartRotating;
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
            // Because of the wrap, the lowest height left after any step is -6.5. The next step
            // turns it into 7 minus 0.75, which is 6.25.
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            yield return new WaitForSeconds(timeInterval);
        }
        // Range(60, 100) never returns 100, but 99 is bumped up to it. For example, 73 becomes 74,
        // for 114 steps in total.
        randomValue = UnityEngine.Random.Range(60, 100);
        if (randomValue % 2 == 1) {
            randomValue++;
        }
        for (int i = 0; i < randomValue; i++) {
            if (transform.position.y <= -6.5f) {
                transform.position = new Vector2(transform.position.x, 7);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            // For randomValue 88 the cut-offs are 22, 44, 66 and 84. Each later test overrides the
            // earlier ones, so the last four steps wait 0.2 s each.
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

        // Successive heights read the strip seven, wild, diamond, cherries, grapes, sfiha, peach,
        // melon, lemon, dominos. Each branch shifts the four-symbol window one place along the
        // strip and wraps at its end.
        if (transform.position.y == -6.5f) {
            stoppedSlot = "seven";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "cherries";
        } else if (transform.position.y == -5) {
            stoppedSlot = "wild";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "grapes";
        } else if (transform.position.y == -3.5f) {
            stoppedSlot = "diamond";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "sfiha";
        } else if (transform.position.y == -2) {
            stoppedSlot = "cherries";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "sfiha";
            stoppedSlot4 = "peach";
        } else if (transform.position.y == -0.5f) {
            stoppedSlot = "grapes";
            stoppedSlot2 = "sfiha";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "melon";
        } else if (transform.position.y == 1) {
            stoppedSlot = "sfiha";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "lemon";
        } else if (transform.position.y == 2.5f) {
            stoppedSlot = "peach";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "dominos";
        } else if (transform.position.y == 4) {
            stoppedSlot = "melon";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "seven";
        } else if (transform.position.y == 5.5f) {
            stoppedSlot = "lemon";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "wild";
        } else if (transform.position.y == 7) {
            stoppedSlot = "dominos";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "diamond";
        }

        rowStopped = true;
    }

    void OnDestroy() {
        GameControlVegas.HandlePulled5 -= StartRotating;
    }
}
