using System;

[Serializable]
public class Player {
    public string Name = "";
    public PlayerSaveData SaveData = new PlayerSaveData();

    /// <summary>
    /// A level counts as completed once a later one is unlocked.
    /// </summary>
    public LevelInfo LevelInfo(int level) {
        return new LevelInfo { Level = level, Completed = level < SaveData.UnlockedLevel };
    }
}
