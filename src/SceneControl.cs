/*
 * Wraps SceneManager.LoadScene with one static method per scene, each loading its scene by name.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// 场景切换
/// </summary>
public class SceneControl
{
    public static void LoadStart()
    {
        SceneManager.LoadScene("Start");
    }

    public static void LoadGame()
    {
        SceneManager.LoadScene("Game");
    }

    public static void LoadStore()
    {
        SceneManager.LoadScene("Store");
    }
}
