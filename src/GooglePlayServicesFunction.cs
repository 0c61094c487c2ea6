/*
 * Sets up ads and Play Games sign-in for the menu. It keeps the sign-in, achievement and
 * leaderboard buttons in step with whether the local user is authenticated. Start either shows the
 * signed-in buttons or activates the platform and tries SignIn a second later. The other public
 * methods are button handlers for the platform screens, a timed credits panel and a store page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayServicesFunction : MonoBehaviour
{
    public Button googleSignInButton;
    public Button achievementButton;
    public Button leaderboardButton;
    public Text popupText;
    public Text creditsText;
    public Button infoButton;
    public Animator anim;
    void Start() {
        Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
        if (!Social.localUser.authenticated){
            PlayGamesPlatform.Activate();
            // The delayed SignIn callback decides which buttons show, for both success and
            // failure.
            Invoke("SignIn", 1);
        }
        else{
        googleSignInButton.gameObject.SetActive(false);
        achievementButton.gameObject.SetActive(true);
        leaderboardButton.gameObject.SetActive(true);
        }
    }
    void GooglePlayGamesInit(){
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().
            RequestEmail().RequestServerAuthCode(false).RequestIdToken().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

    }
 
    public void SignIn(){
        
        Social.localUser.Authenticate((bool success) => {

            print(success);
            if(success){
                googleSignInButton.gameObject.SetActive(false);
                achievementButton.gameObject.SetActive(true);
                leaderboardButton.gameObject.SetActive(true);
            }
            else {
                googleSignInButton.gameObject.SetActive(true);
                achievementButton.gameObject.SetActive(false);
                leaderboardButton.gameObject.SetActive(false);
                // The failure popup is skipped while the anim object is active; otherwise it hides
                // itself after three seconds.
                if(!(anim.gameObject.activeSelf)){
                    popupText.text = "Google Play Sign In Failed";
                    popupText.gameObject.SetActive(true);
                    Invoke("DisablePopupText",3);
                }
                
            }
        });
    }

    public void ShowLeaderBoard(){
        Social.ShowLeaderboardUI();
    }
    public void ShowAchievements(){
        Social.ShowAchievementsUI();
    }
    void DisablePopupText(){
        popupText.gameObject.SetActive(false);
    }
    public void InfoPressed(){
        infoButton.gameObject.SetActive(false);
        creditsText.gameObject.SetActive(true);
        // Credits replace the info button for twenty seconds, then DisableCreditsText swaps them
        // back.
        Invoke("DisableCreditsText",20);

    }
    void DisableCreditsText(){
        infoButton.gameObject.SetActive(true);
        creditsText.gameObject.SetActive(false);
    }
    public void RateNReview()
    {
        Application.OpenURL("market://details?id=com.Norsano.Skiiii");
    }
}
