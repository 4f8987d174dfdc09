/*
 * Loads the scene with build index 1 or 2 when one of its public methods is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    public void Des()
    {
        SceneManager.LoadScene(1);
    }
    public void Sea()
    {
        SceneManager.LoadScene(2);
    }
}
