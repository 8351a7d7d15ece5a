using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's board: the BoardInfo that BoardSaveLoad read, and the background it names
/// ("background_2" for Background 2).
/// </summary>
public class Board : MonoBehaviour {
    public static Board board;
    public BoardInfo BoardInfo;
    public SpriteRenderer Background;
    public List<Sprite> Backgrounds = new List<Sprite>();

    void Awake() {
        board = this;
    }

    public void LoadBackground() {
        Background.sprite = BoardInfo != null ? Backgrounds.Find(b => b.name == "background_" + BoardInfo.Background) : null;
        Background.gameObject.SetActive(true);
    }

    public void UnloadBackground() {
        Background.gameObject.SetActive(false);
        Background.sprite = null;
    }
}
