/*
 * Loads the scene named by Game.S_GAME synchronously when play is called. Start and Update do
 * nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void play()
    {
        SceneManager.LoadScene(Game.S_GAME);
    }
}
