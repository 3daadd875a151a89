using UnityEngine;

//Counts the hiders caught in a hide and seek level, and marks the level cleared once all are caught.
public class LevelObjectsController : MonoBehaviour {

    /// <summary>
    /// The count of hiders caught. HideAndSeek adds to it.
    /// </summary>
    public static int mPeople;

    int hiders;
    bool cleared;

    void Start()
    {
        mPeople = 0;
        hiders = FindObjectsOfType<HideAndSeek>().Length;
    }

    void Update()
    {
        if (!cleared && hiders > 0 && mPeople >= hiders)
        {
            cleared = true;
            LevelState.makeLevelCleared();
        }
    }
}
