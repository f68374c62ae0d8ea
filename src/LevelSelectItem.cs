/*
 * One row in the level-select list. Generate locks the row, stores the uid and writes a two-digit,
 * one-based number before the bold level name. Unlock makes the button clickable and can add the
 * new or completed badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectItem : MonoBehaviour {
    public Text levelNameTextfield;
    public GameObject panelLocked;
    public GameObject panelNew;
    public GameObject panelCompleted;
    public LevelDifficulty difficultyPanel;
    private string uid;

    public GameObject thumbnail;
    private Sprite thumbnailSprite;

    public string Uid {
        get {
            return uid;
        }
    }

    public void Generate(string levelName, int difficulty, string thumbnailName, int levelNumber, string Uid) {

        Lock();
        uid = Uid;

        // levelNumber is zero-based: 0 gives "01", 8 gives "09" and 9 gives "10".
        string prefix = (levelNumber + 1).ToString();
        if (levelNumber < 9)
        {
            prefix = "0" + prefix;
        }

        levelNameTextfield.text = prefix + ". <b>" + levelName + "</b>";
        difficultyPanel.SetAmount(difficulty);
    }

    public void Lock() {
        this.GetComponent<Button>().interactable = false;

        panelLocked.SetActive(true);
        panelNew.SetActive(false);
        panelCompleted.SetActive(false);
    }

    /// <summary>
    /// Unlock hides no badge already shown, so a second call with isCompleted adds the completed
    /// badge beside any new badge.
    /// </summary>
    public void Unlock(bool isNew=false, bool isCompleted=false) {
        this.GetComponent<Button>().interactable = true;

        panelLocked.SetActive(false);

        if (isNew)  { panelNew.SetActive(true); }
        if (isCompleted) { panelCompleted.SetActive(true); }
    }
}
