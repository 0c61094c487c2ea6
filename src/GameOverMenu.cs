using UnityEngine;

/// <summary>
/// Shows the run's game-over panel after a crash and hides it whenever a player is spawned.
/// </summary>
public class GameOverMenu : MonoBehaviour
{
    public GameObject gameOverPanel;

    public void GameStarted()
    {
        gameOverPanel.SetActive(false);
    }

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
    }
}
