/*
 * Loads the saved cash total, creating the key with 0 on first run, and shows it as a whole
 * number.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cash : MonoBehaviour {

    private int cash;
    public Text cashText;
    void Start () {

        if (PlayerPrefs.HasKey("Cash")) {
            cash = PlayerPrefs.GetInt("Cash");
        } else {
            PlayerPrefs.SetInt("Cash", 0);
        }
        cashText.text = cash.ToString("0");
    }
}
