using UnityEngine;

/// <summary>
/// The level book dialog that holds the LevelButtons. OpeningFromAquarium tells them whether a
/// pick starts the level from the hub or restarts it in the level view.
/// </summary>
public class frameBook : MonoBehaviour {
    public static frameBook instance;
    public bool OpeningFromAquarium;

    void Awake() {
        instance = this;
    }

    public void Show(bool openingFromAquarium) {
        OpeningFromAquarium = openingFromAquarium;
        Dialogs.ShowDialog(gameObject);
    }
}
