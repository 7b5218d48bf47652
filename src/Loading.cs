/*
 * Begins loading the Game scene asynchronously on Start and waits frame by frame until loading
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{

    private void Start()
    {
        StartCoroutine("LoadMainMenu");
    }

    public IEnumerator LoadMainMenu()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(Game.S_GAME);

        while (!async.isDone)
        {
            // Yielding zero waits one frame per check.
            yield return 0;
        }
    }

}
