/*
 * Each public method replaces the loaded scenes with the scene at build index 1 or 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// VS change scene.
/// </summary>
public class VSChangeScene : MonoBehaviour {

    public void ChangeScene1()
    {
        SceneManager.LoadScene(1);
    }
    public void ChangeScene2()
    {
        SceneManager.LoadScene(2);
    }
}
