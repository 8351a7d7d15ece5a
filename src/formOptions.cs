using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The options dialog. Its flag shows the current language, from GameSpriteAtlas ("flag_English").
/// </summary>
public class formOptions : MonoBehaviour {
    public static formOptions instance;
    public Image Flag;

    void Awake() {
        instance = this;
    }

    void OnEnable() {
        UpdateFlagSprite();
    }

    void OnDisable() {
        // The language chosen here is kept in the game save.
        Main.main.Save();
    }

    public void UpdateFlagSprite() {
        Flag.sprite = Main.main.GameSpriteAtlas.GetSprite("flag_" + LocalizationManager.CurrentLanguage);
    }
}
