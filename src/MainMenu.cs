using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Build index 1 must be the gameplay scene.
/// </summary>
public class MainMenu : MonoBehaviour
{
   public void Play(){
   	SceneManager.LoadScene(1);
   }
    
}
