/*
 * Runs one ski run in the scene. Start picks a player prefab and ragdoll pair from the saved
 * "Position" choice and spawns the player, wiring the camera and the player's MovementForce to
 * this object's texts and manager. PlayerDead handles a crash: it saves the score and crash point,
 * and while the "alreadyRevived" preference is 0 it shows a revive button for seven seconds.
 * Pressing the button plays a rewarded ad. Only a finished ad leads to a free spot being found
 * near the crash and a respawn with the saved score. SaveCash and SyncPoints turn the last synced
 * score into stored cash and Play Games achievements.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;



public class GameManagerScript : MonoBehaviour
{
    public Vector3 spawnPlace;
    public GameObject objectToPlace1;
    public GameObject objectToPlace2;
    public GameObject objectToPlace3;

    private GameObject ragDoll;
    public GameObject ragDoll1;
    public GameObject ragDoll2;
    public GameObject ragDoll3;
    public GameObject gameManager;
    public Camera cam;
    public Text scoreText;
    public Text scoreMultiplierText;
    public Button reviveButton;

    private GameObject objectToPlace;
    private int objectSwitch;
    private Vector3 revivePlace;
    /// <summary>
    /// Holds the same value as the "alreadyRevived" preference: 0 means the revive offer is still
    /// open this run, and 1 means it has been used.
    /// </summary>
    private int alreadyRevived;
    GameObject target;
    private int reviveScore;
    private int score;
    private Vector3 playerDeadPosition;




    void Start()
    {

        // The saved choice selects a player prefab and its ragdoll together; any value other than
        // 1 or 2 uses the first pair, including a missing key, which reads as 0.
        objectSwitch = PlayerPrefs.GetInt("Position");
        switch (objectSwitch)
        {
            case 0:
                objectToPlace = objectToPlace1;
                ragDoll = ragDoll1;
                break;
            case 1:
                objectToPlace = objectToPlace2;
                ragDoll = ragDoll2;
                break;
            case 2:
                objectToPlace = objectToPlace3;
                ragDoll = ragDoll3;
                break;
            default:
                objectToPlace = objectToPlace1;
                ragDoll = ragDoll1;
                break;
        }
        SpawnPlayer(spawnPlace, false);
        reviveButton.gameObject.SetActive(false);
        // The revive flag is kept in PlayerPrefs; MainMenu.Play writes 0 before each run.
        if (PlayerPrefs.HasKey("alreadyRevived"))
        {
            alreadyRevived = PlayerPrefs.GetInt("alreadyRevived");
        }
        else
        {
            PlayerPrefs.SetInt("alreadyRevived", 0);
        }
        if( cam.GetComponent<CameraController>().player == null ){
            print("camera is null");
        }
    }
    public void SpawnPlayer(Vector3 spawnAt,bool revive){
        // Every spawn, whether first or revive, reports GameStarted and then wires the new
        // instance: the camera follows it, and its MovementForce gets this script's texts, manager
        // and ragdoll.
        gameManager.SendMessage("GameStarted");
        print("Spawning player at : " + spawnAt);
        target = Instantiate(objectToPlace, spawnAt, Quaternion.identity);
        cam.GetComponent<CameraController>().player = target;
        target.GetComponent<MovementForce>().scoreText = scoreText;
        target.GetComponent<MovementForce>().scoreMultiplierText = scoreMultiplierText;
        target.GetComponent<MovementForce>().gameManager = gameManager;
        target.GetComponent<MovementForce>().ragDoll = ragDoll;
        // Removes a ragdoll left by an earlier crash, so after a revive only the live player
        // remains.
        target.SendMessage("DestroyRagdoll");
        if (revive)
        {
            // MovementForce copies score into currentScore every physics step, so a revived run
            // resumes counting from the score at death.
            target.GetComponent<MovementForce>().score = reviveScore;
        }
        

    }

    public void PlayerDead(){
        // Destroy on the crashed player takes effect only at frame end, so target, its score and
        // its position can still be read here.
        SyncScore(); 
        alreadyRevived = PlayerPrefs.GetInt("alreadyRevived");
        gameManager.SendMessage("GameOver");
        playerDeadPosition = target.transform.position;
        // The flag is set to 1 in both the field and the preferences, so a second crash in the
        // same run gets no button until MainMenu.Play resets it.
        if(alreadyRevived == 0){
            
            revivePlace = playerDeadPosition;
            reviveScore = score;
            print("PlayerDead at : " + revivePlace + "with score : " + reviveScore);
            reviveButton.gameObject.SetActive(true);
            Invoke("DisableReviveButton",7);
            alreadyRevived = 1;
            PlayerPrefs.SetInt("alreadyRevived",1);
        }
    }
    
    void DisableReviveButton(){
        reviveButton.gameObject.SetActive(false);
    }
    
    public void SyncScore(){
        score = target.GetComponent<MovementForce>().currentScore;
    }
    /// <summary>
    /// Adds the last synced score to stored cash, so calling it twice for one death adds the score
    /// twice.
    /// </summary>
    public void SaveCash(){
        int currentPoint = PlayerPrefs.GetInt("Cash");
        PlayerPrefs.SetInt("Cash", currentPoint+score);
    }
    public void RevivePlayer(){
        // The button hides at once, but the respawn waits for HandleShowResult; a skipped or
        // failed ad leaves the player dead with the offer already used.
        ShowRewardedVideo();
        reviveButton.gameObject.SetActive(false);
    }
    private void ShowRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            CalculateSpawnPosition();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }

    }

    /// <summary>
    /// Looks for a spot with no non-trigger collider within radius 7, in up to five rows, each 5
    /// units further back in z. Each row scans x upward in steps of 5 from the crash x while below
    /// 50, then downward while above -50. It probes at height 8 and spawns at height 1. For a crash
    /// at (12, 1, 300), row one is z 295 and tests x 12, 17 … 47, then 12, 7 … -48. If all rows are
    /// blocked it returns false and nothing spawns.
    /// </summary>
    private bool CalculateSpawnPosition()
    {
        int j = 0 ;
        Vector3 tempPosition = revivePlace;
        for(;j<5;j++){
            tempPosition.x = revivePlace.x;
            tempPosition.z = tempPosition.z - 5 ;
            tempPosition.y = 8;
            while(tempPosition.x < 50)
            {
                if(!(Physics.CheckSphere(tempPosition,7,Physics.DefaultRaycastLayers,QueryTriggerInteraction.Ignore))) 
                {
                    print("Spawn position acquired on left" + tempPosition);
                    tempPosition.y = 1;
                    SpawnPlayer(tempPosition,true);
                    j = 5;
                    return true;


                }
                print(tempPosition + "<50");
                tempPosition.x = tempPosition.x +5;
            }
            tempPosition.x = revivePlace.x;
            tempPosition.y = 8;
            while(tempPosition.x > -50)
            {
                if(!(Physics.CheckSphere(tempPosition,7,Physics.DefaultRaycastLayers,QueryTriggerInteraction.Ignore))) 
                {
                    print("Spawn position acquired on right" + tempPosition);
                    tempPosition.y = 1;
                    SpawnPlayer(tempPosition,true);
                    j = 5;
                    return true;

                }
                print(tempPosition + ">-50");
                tempPosition.x = tempPosition.x -5;
            }

        }
        return false;
    }
    public void SyncPoints(){
        print("SyncPoints called with score :" + score );
        if(Social.localUser.authenticated){
            // The cast applies to the difference before the integer division: a crash at z 350.9
            // gives (int)250.9 = 250, and 250 / 5 = 50, which is added to both incremental
            // achievements.
            int distance = (int)(playerDeadPosition.z - 100 )/5;
            // The thresholds are cumulative, so each one the score meets reports full progress; a
            // score of 250 unlocks the first three.
            if(score >= 10)
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_RIDICULOUS", 100.0f, (bool success) => {   return;});
            if(score >= 100)
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_OUTRAGEOUS", 100.0f, (bool success) => {   return;});
            if(score >= 200)
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SKIILLIONAIRE", 100.0f, (bool success) => {   return;});
            if(score >= 300)
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_THE_FLASH", 100.0f, (bool success) => {   return;});
            if(score >= 500)
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_SCORE_500", 100.0f, (bool success) => {   return;});
            if(score >= 1000)
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_NOW_THATS_SOMETHING", 100.0f, (bool success) => {   return;});
            if(score >= 2000)
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_NO_WORDS", 100.0f, (bool success) => {   return;});
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_STONEHENGE", distance, (bool success) => {   return;});
            PlayGamesPlatform.Instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_KEEP_IT_GOING", distance, (bool success) => {   return;});

        }
    }
    
}
