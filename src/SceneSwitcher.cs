/*
 * Maps each scene to a fixed build index and loads it with SceneManager.LoadScene, with no
 * instance needed. The order, menu 0 through instructions 7, must match the build settings scene
 * list.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneSwitcher : MonoBehaviour
{
    public static void SwitchToMenu()
    {
        SceneManager.LoadScene(0);
    }

    public static void SwitchToOldCrime1()
    {
        SceneManager.LoadScene(1);
    }

    public static void SwitchToOldCrime2()
    {
        SceneManager.LoadScene(2);
    }

    public static void SwitchToCurrentCrime()
    {
        SceneManager.LoadScene(3);
    }

    public static void SwitchToGoodEnding()
    {
        SceneManager.LoadScene(4);
    }

    public static void SwitchToBadEnding()
    {
        SceneManager.LoadScene(5);
    }

    public static void SwitchToCredits()
    {
        SceneManager.LoadScene(6);
    }

    public static void SwitchToInstructions()
    {
        SceneManager.LoadScene(7);
    }
}
