/*
 * Holds the scene's game-over and clear screens: GameOver and GameClear show their panel and
 * freeze time, GameRestart reloads build index 0, and Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayMgr : MonoBehaviour
{
    public static PlayMgr instance;

    public GameObject uiGameOver;
    public GameObject uiGameClear;
    void Awake()
    {
        instance = this;
        // Time.timeScale survives scene loads, so it is reset here after a freeze from an earlier
        // scene.
        Time.timeScale = 1;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
 
        if(Input.GetKey("escape"))
        {
            Application.Quit();
        }

    }

    public void GameRestart()
    {
        SceneManager.LoadScene(0);
    }

    void GameOver()
    {
        uiGameOver.SetActive(true);
        Time.timeScale = 0;
    }

    void GameClear()
    {
        uiGameClear.SetActive(true);
        Time.timeScale = 0;
    }
}
