/*
 * Shows an interstitial ad through AdsManaging, then loads a named scene once the transition
 * animation's current state has had time to play. The two public methods differ only in whether
 * the ad call comes before or after the coroutine starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition : MonoBehaviour
{
    public Animator transitionAnimator;
    public AdsManaging adsManager;

    public void LoadSceneWithTransition(string sceneName)
    {
          adsManager.ShowAdInterNow();
        StartCoroutine(LoadSceneWithTransitionCoroutine(sceneName));
      
    }
    public void BackToHome(string sceneName)
    {
         StartCoroutine(LoadSceneWithTransitionCoroutine(sceneName));
         adsManager.ShowAdInterNow();
    }
    System.Collections.IEnumerator LoadSceneWithTransitionCoroutine(string sceneName)
    {
        // Wait for the animation to finish
        yield return new WaitForSeconds(transitionAnimator.GetCurrentAnimatorStateInfo(0).length);

        // Load the new scene
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);

        // Wait until the scene is fully loaded
        while (!asyncLoad.isDone)
        {
            // Polls once per frame until the asynchronous load reports done.
            yield return null;
        }
    }
}
