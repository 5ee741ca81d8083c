/*
 * Refreshes a level button every frame from saved progress: its stars come from its own
 * PlayerPrefs entry, and its unlock state comes from the previous level's entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlock : MonoBehaviour
{
    public GameObject[] Star;
    public GameObject Flag;
    public GameObject Lock;
    public GameObject Crircle;

    void Update()
    {
        SetStar();
        UnLockLevel();
    }

    private void UnLockLevel()
    {
        // The name must be five characters followed by a number, e.g. "Level3" gives 3 and reads
        // key "Level2"; any other name makes int.Parse throw.
        string name = gameObject.name.Substring(5);
        int level = int.Parse(name) -1;

        int levelScore = PlayerPrefs.GetInt("Level" + level);
        // Any non-zero saved value for the previous level unlocks this one.
        if(levelScore != 0)
        {
            Flag.SetActive(true);
           Lock.SetActive(false);
            GetComponent<Button>().enabled = true;
            Crircle.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/Crircle");
        }
    }

    private void SetStar()
    {
        int levelScore = PlayerPrefs.GetInt(gameObject.name);
        // Scores 1 to 3 show all three stars and tint the first N fully white, while the rest keep
        // their current color. Values outside 0 to 3 leave the stars as they are.
        switch(levelScore)
        {
            case 0:
             Star[0].SetActive(false);
             Star[1].SetActive(false);
             Star[2].SetActive(false);
                break;
            case 1:
            Star[0].SetActive(true);
            Star[1].SetActive(true);
            Star[2].SetActive(true);

            Star[0].GetComponent<Image>().color = new Color(1,1,1,1);
                break;
            case 2:
            Star[0].SetActive(true);
            Star[1].SetActive(true);
            Star[2].SetActive(true);

            Star[0].GetComponent<Image>().color = new Color(1,1,1,1);
            Star[1].GetComponent<Image>().color = new Color(1,1,1,1);
                break;
            case 3:
            Star[0].SetActive(true);
            Star[1].SetActive(true);
            Star[2].SetActive(true);

            Star[0].GetComponent<Image>().color = new Color(1,1,1,1);
            Star[1].GetComponent<Image>().color = new Color(1,1,1,1);
            Star[2].GetComponent<Image>().color = new Color(1,1,1,1);
                break;          
        }
    }

}
