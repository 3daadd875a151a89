using UnityEngine;

//Sets up the level being played: it shows that level's objects and hides the others'. It also holds the
//driving controls' canvas (RCC), which dragpolice switches off and GameManagerMaster blocks under its panels.
public class LevelManager : MonoBehaviour {

    /// <summary>
    /// One root object per level, from level 1 to level 10.
    /// </summary>
    public GameObject[] levels;
    /// <summary>
    /// The driving controls' canvas. A CanvasGroup must sit beside it.
    /// </summary>
    public Behaviour RCC;

    public void LevelOne() { ShowLevel(1); }
    public void LevelTwo() { ShowLevel(2); }
    public void LevelThree() { ShowLevel(3); }
    public void LevelFour() { ShowLevel(4); }
    public void LevelFive() { ShowLevel(5); }
    public void LevelSix() { ShowLevel(6); }
    public void LevelSeven() { ShowLevel(7); }
    public void LevelEight() { ShowLevel(8); }
    public void LevelNine() { ShowLevel(9); }
    public void LevelTen() { ShowLevel(10); }

    void ShowLevel(int level)
    {
        for (int i = 0; i < levels.Length; i++)
            levels[i].SetActive(i == level - 1);
    }

    /// <summary>
    /// Stops the level's cameras, so the view holds still under the success panel.
    /// </summary>
    public void stopcamerarotation()
    {
        foreach (Utiltiy.VehicleCamera vehicleCamera in FindObjectsOfType<Utiltiy.VehicleCamera>())
            vehicleCamera.enabled = false;
    }
}
