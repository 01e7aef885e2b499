/*
 * Reacts to GameControlVegas.HandlePulled4 by moving this object's transform as a reel and
 * recording where it stops. StartRotating blanks the four result strings before launching Rotate,
 * so no stale result remains during a spin. Rotate lowers the transform 0.75 units per step,
 * wrapping at -6.5, and slows down over a random number of steps. It then converts the final
 * height to four symbol names before setting rowStopped.
 */
using System;
using UnityEngine;
using System.Collections;

public class Row444 : MonoBehaviour {

    private int randomValue;
    private float timeInterval;
    /// <summary>
    /// True before the first pull and after each completed spin. False from the first step of
    /// Rotate until its result strings are set.
    /// </summary>
    public bool rowStopped;
    public string stoppedSlot;
    public string stoppedSlot2;
    public string stoppedSlot3;
    public string stoppedSlot4;

    // Use this for initialization
    void Start() {
        rowStopped = true;
        GameControlVegas.HandlePulled4 += StartRotating;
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
        // Random.Range with ints excludes 100, so it returns 60 to 99. Odd values are raised by
        // one, giving an even count from 60 to 100 and an even total with the 40 fast steps, which
        // keeps the start height's 1.5-unit spacing.
        randomValue = UnityEngine.Random.Range(60, 100);
        if (randomValue % 2 == 1) {
            randomValue++;
        }
        for (int i = 0; i < randomValue; i++) {
            if (transform.position.y <= -6.5f) {
                transform.position = new Vector2(transform.position.x, 7);
            }
            transform.position = new Vector2(transform.position.x, transform.position.y - 0.75f);
            // With randomValue 100 the cut-offs are 25, 50, 75 and 95. The checks are cumulative
            // and run in rising order, so the last true one sets the wait, ending at 0.2 s for the
            // final four steps.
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

        // Float == is exact here because 0.75-unit steps from these heights stay representable. An
        // off-grid height leaves all four strings empty.
        if (transform.position.y == -6.5f) {
            stoppedSlot = "lemon";
            stoppedSlot2 = "melon";
            stoppedSlot3 = "grapes";
            stoppedSlot4 = "cherries";
        } else if (transform.position.y == -5) {
            stoppedSlot = "melon";
            stoppedSlot2 = "grapes";
            stoppedSlot3 = "cherries";
            stoppedSlot4 = "seven";
        } else if (transform.position.y == -3.5f) {
            stoppedSlot = "grapes";
            stoppedSlot2 = "cherries";
            stoppedSlot3 = "seven";
            stoppedSlot4 = "bar";
        } else if (transform.position.y == -2) {
            stoppedSlot = "cherries";
            stoppedSlot2 = "seven";
            stoppedSlot3 = "bar";
            stoppedSlot4 = "peach";
        } else if (transform.position.y == -0.5f) {
            stoppedSlot = "seven";
            stoppedSlot2 = "bar";
            stoppedSlot3 = "peach";
            stoppedSlot4 = "wild";
        } else if (transform.position.y == 1) {
            stoppedSlot = "bar";
            stoppedSlot2 = "peach";
            stoppedSlot3 = "wild";
            stoppedSlot4 = "diamond";
        } else if (transform.position.y == 2.5f) {
            stoppedSlot = "peach";
            stoppedSlot2 = "wild";
            stoppedSlot3 = "diamond";
            stoppedSlot4 = "dominos";
        } else if (transform.position.y == 4) {
            stoppedSlot = "wild";
            stoppedSlot2 = "diamond";
            stoppedSlot3 = "dominos";
            stoppedSlot4 = "lemon";
        } else if (transform.position.y == 5.5f) {
            stoppedSlot = "diamond";
            stoppedSlot2 = "dominos";
            stoppedSlot3 = "lemon";
            stoppedSlot4 = "melon";
        } else if (transform.position.y == 7) {
            stoppedSlot = "dominos";
            stoppedSlot2 = "lemon";
            stoppedSlot3 = "melon";
            stoppedSlot4 = "grapes";
        }

        rowStopped = true;
    }

    void OnDestroy() {
        GameControlVegas.HandlePulled4 -= StartRotating;
    }
}
