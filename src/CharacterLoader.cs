/*
 * Runs a character-select carousel. The camera slides along x to the selected avatar, and the
 * buttons show either Play or the purchase prices. Unlock flags, cash and the selected index
 * persist in PlayerPrefs. Start reads the saved index, marks avatar 0 unlocked, loads the flags,
 * then fills the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterLoader : MonoBehaviour {
  public Text charName;
  public Button charGameCost;
  public Button charCurrencyCost;
  public Button playButton;
  public Animator purchaseButtonAnim;
  public int size = 2;
  public GameObject gameManager;

  private int cash;
  [System.Serializable]
  public class AvatarDetails{
    public string name;
    public int unlocked;
    public int inGameCost;
    public int currencyCost;
  }
  public List<AvatarDetails> avatardetails;
  private int position;
  private int cameraPosition;

  public void Start() {
    if(PlayerPrefs.HasKey("Position")) {
      position = PlayerPrefs.GetInt("Position");
    } else {
      PlayerPrefs.SetInt("Position",0);
    }
    SetCameraPosition(position);
    size = avatardetails.Count;
    PlayerPrefs.SetInt("unlocked0", 1);
    RefreshPurchased();
  }
  void FixedUpdate() {
    // Each step moves the fraction Time.fixedDeltaTime of the remaining gap, so with a 0.02 step
    // the camera closes 2% per step.
    float x = Mathf.Lerp(transform.position.x, cameraPosition, Time.fixedDeltaTime);
    transform.position = new Vector3(x, 4.46f,-10);
  }

  public void IncrementPosition() {
    position += 1;
    // The index wraps: with 3 avatars, moving past index 2 returns to 0, and decrementing from 0
    // goes to 2.
    if(position >= size) {
      position = 0;
    }
    SetCameraPosition(position);
    SetCharacterValues(position);
  }

  public void DecrementPosition() {
    position -= 1;
    if(position < 0) {
      position = size-1;
    }
    SetCameraPosition(position);
    SetCharacterValues(position);
  }

  public void SetCameraPosition(int pos){
    // Avatars sit 10 units apart on x, so index 2 targets x 20.
    cameraPosition = pos * 10;
  }

  public void SavePosition() {
    PlayerPrefs.SetInt("Position",position);
  }


  void SetCharacterValues(int position){
    charName.text = avatardetails[position].name;
    // Locked avatars hide Play and show the cash price; the real-money button is switched on only
    // when currencyCost is nonzero.
    if (avatardetails[position].unlocked == 0) {
      charGameCost.GetComponentInChildren<Text>().text = avatardetails[position].inGameCost.ToString();
      charCurrencyCost.GetComponentInChildren<Text>().text = "pay $" + avatardetails[position].currencyCost.ToString();
      playButton.gameObject.SetActive(false);
      charGameCost.gameObject.SetActive(true);
      if(avatardetails[position].currencyCost != 0)
      {
        charCurrencyCost.gameObject.SetActive(true);
      }
    } else {
      playButton.gameObject.SetActive(true);
      charGameCost.gameObject.SetActive(false);
      charCurrencyCost.gameObject.SetActive(false);
    }
  }

  public void PurchaseWithInGameCash(){
    cash = PlayerPrefs.GetInt("Cash");
    // The balance is read fresh from PlayerPrefs. On success the cost is deducted, the unlock is
    // saved under its index, and the buttons are refreshed.
    if(avatardetails[position].inGameCost <= cash){
      cash = cash - avatardetails[position].inGameCost;
      PlayerPrefs.SetInt("Cash", cash);
      avatardetails[position].unlocked = 1;
      if(position == 1) {
          Social.ReportProgress ("ACHIEVEMENT_ID_CHARACTER_1", 100.0, (bool success) => {
            return;
          });
        }
      else if(position == 2) {
        Social.ReportProgress ("ACHIEVEMENT_ID_CHARACTER_2", 100.0, (bool success) => {
          return;
        });
      }
      PlayerPrefs.SetInt("unlocked" + position, 1);
      SetCharacterValues(position);
    } else {
      // Sets the animator flag, then clears it half a second later through SetPurchaseFailedFalse,
      // which is invoked by name.
      purchaseButtonAnim.SetBool("PurchaseFailed", true);
      Invoke("SetPurchaseFailedFalse", .5f);
    }
  }

  public void PurchaseWithCurrency(){
    if (position == 1){
      // Only indices 1 and 2 trigger a real-money purchase. SendMessage calls the named method on
      // gameManager's components.
      gameManager.SendMessage("BuySkiGuyPro");
    }
    if (position == 2){
      gameManager.SendMessage("BuyRobo");
    }
  }

  public void RefreshPurchased(){
    for(int i = 0; i < size; i++)
    {
      // Stored flags overwrite the inspector values; missing keys are created as 0 and leave the
      // list entry unchanged.
      if(PlayerPrefs.HasKey("unlocked" + i))
      {
        avatardetails[i].unlocked = PlayerPrefs.GetInt("unlocked" + i);
      }
      else
      {
        PlayerPrefs.SetInt("unlocked" + i,0);
      }
    }
    SetCharacterValues(position);
  }

  private void SetPurchaseFailedFalse()
  {
    purchaseButtonAnim.SetBool("PurchaseFailed", false);
  }
}
