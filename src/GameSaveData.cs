using System;
using System.Collections.Generic;

/// <summary>
/// The game save: the chosen language (a language name, "" for auto-detect), the purchase that
/// unlocks the game, and the players.
/// </summary>
[Serializable]
public class GameSaveData {
    public string GameLanguage = "";
    public bool UnlockedGame;
    public List<Player> Players = new List<Player>();
    public int CurrentPlayer;
}
