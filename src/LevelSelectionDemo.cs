/*
 * Lets the player type a level number and start it: Awake seeds missing level keys, Start resets
 * CurrentLevel to 1 and shows it, and Next saves the typed number and has the MenuManager on this
 * object load gameplay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelSelectionDemo : MonoBehaviour
{
    public InputField LeveNo;
    void Awake()
    {
        /*Setting the level's unlock status in PlayerPrefs*/
        if (!PlayerPrefs.HasKey("CurrentLevel"))
        {
            PlayerPrefs.SetInt("CurrentLevel", 1);
        }

        if (!PlayerPrefs.HasKey("UnlockLevel1"))
        {
            PlayerPrefs.SetInt("UnlockLevel1", 1);
        }
    }
    private void Start()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        LeveNo.text= PlayerPrefs.GetInt("CurrentLevel").ToString();
    }
    public void onClickBack()
    {
        GetComponent<MenuManager>().ShowMenu();
    }
    public void OnClickNext()
    {
        // int.Parse throws if the text is not a whole number.
        PlayerPrefs.SetInt("CurrentLevel", int.Parse(LeveNo.text));
        GetComponent<MenuManager>().LoadGamePlay();
    }

}
