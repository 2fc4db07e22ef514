/*
 * Offers parameterless public methods for UI button clicks, each loading a scene through
 * SceneSwitcher: the current crime, credits, menu or instructions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenuManager : MonoBehaviour
{
    public void StartButton()
    {
        SceneSwitcher.SwitchToCurrentCrime();
    }

    public void CreditsButton()
    {
        SceneSwitcher.SwitchToCredits();
    }

    public void MenuButton()
    {
        SceneSwitcher.SwitchToMenu();
    }

    public void InstructionsButton()
    {
        SceneSwitcher.SwitchToInstructions();
    }
}
