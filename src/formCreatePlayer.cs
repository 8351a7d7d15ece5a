using TMPro;
using UnityEngine;

/// <summary>
/// The create-player dialog: a player with the name typed, trimmed, becomes the current player. A
/// blank name creates none and the dialog stays open.
/// </summary>
public class formCreatePlayer : MonoBehaviour
{
    public TMP_InputField inputName;

    public void Create()
    {
        var name = inputName.text.Trim();
        if (name.Length == 0)
        {
            return;
        }
        Main.main.SaveData.Players.Add(new Player { Name = name });
        Main.main.SaveData.CurrentPlayer = Main.main.SaveData.Players.Count - 1;
        Main.main.Save();
        Main.main.PlayerChanged();
        Dialogs.CloseDialog(gameObject);
    }
}
