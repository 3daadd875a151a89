using UnityEngine;

//Saves the player's progress. It sits beside GameManagerMaster.
public class CLProgress : MonoBehaviour {

    /// <summary>
    /// Saves the next level's index, levelId + 1, under the key.
    /// </summary>
    public void updateLevel(string key, int levelId)
    {
        PlayerPrefs.SetInt(key, levelId + 1);
    }
}
