using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Build index 1 must be the gameplay scene.
/// </summary>
public class MainMenu : MonoBehaviour
{
   public void Play(){
   	// Every run starts here, so each one offers a revive again.
   	PlayerPrefs.SetInt("alreadyRevived", 0);
   	SceneManager.LoadScene(1);
   }
    
}
