//Keeps the state of the level being played: its number, whether it is cleared and how often it was failed.
//GameManagerMaster reads it every frame. LevelObjectsController marks the level cleared.
public static class LevelState {

    public static int CurrentLevel;

    static bool arrowNeeded;
    static bool cleared;
    static int failCounter;

    public static void makeArrowNeeded()
    {
        arrowNeeded = true;
    }

    public static void makeLevelCleared()
    {
        cleared = true;
    }

    public static bool levelCleared()
    {
        return cleared;
    }

    public static void levelUncleared()
    {
        cleared = false;
    }

    public static int getfailCounter()
    {
        return failCounter;
    }

    public static void increasefailCounter()
    {
        failCounter++;
    }

    public static void resetfailCounter()
    {
        failCounter = 0;
    }
}
