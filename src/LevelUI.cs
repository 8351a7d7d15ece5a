/*
 * Registers itself as instance on Awake. RestartLevel reloads the player's current level from
 * Resources, clearing the board first, then shows its background.
 */
using UnityEngine;

/// <summary>
/// The level view's interface.
/// </summary>
public class LevelUI : MonoBehaviour {
    public static LevelUI instance;

    void Awake() {
        instance = this;
    }

    public void RestartLevel() {
        BoardSaveLoad.Instance.Load(Main.main.Player.SaveData.CurrentLevel, Main.main.Player.SaveData.Difficulty, true, true);
        Board.board.LoadBackground();
    }
}
