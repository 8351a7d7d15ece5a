using System;
using System.Collections.Generic;

/// <summary>
/// A player's progress: levels, purchases by StoreItem asset name, story dialog tags already shown,
/// and money.
/// </summary>
[Serializable]
public class PlayerSaveData {
    public int UnlockedLevel = 1;
    public int CurrentLevel = 1;
    public List<string> BoughtAquariumItems = new List<string>();
    public List<string> AquariumDialogs = new List<string>();
    public int Coins;
    public int Diamonds;
    public bool NeedShowEnd;
    public Difficulty Difficulty;
}
