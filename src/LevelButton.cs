/*
 * A level button in the book. When enabled, it reads the player's save data to set its number, its
 * locked and completed animator flags, and a selected or plain sprite. A press always plays a
 * click. A locked button only plays a shake trigger; an unlocked one closes the book, stores its
 * level as current and starts that level.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class LevelButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler {
    public Image Image;
    public Animator Animator;
    public TextMeshProUGUI label;
    public int Level;

    [Header("Runtime")]
    public bool Locked;


    public void OnPointerDown(PointerEventData eventData) {
        MasterAudio.PlaySound("sfx_click");
        if (Locked) {
            Animator.SetTrigger("Click");
            return;
        }

        Dialogs.CloseDialog(Main.main.frameBook.gameObject);
        Main.main.Player.SaveData.CurrentLevel = Level;
        // From the aquarium, play goes through AquariumUI. Otherwise a demo build shows the
        // demo-ended dialog for any level above 50 instead of restarting.
        if (frameBook.instance.OpeningFromAquarium) {
            AquariumUI.instance.Play();
        } else {
            if (Main.main.Config.Demo && Main.main.Player.SaveData.CurrentLevel > 50) {
                Dialogs.ShowDialog(Main.main.formDemoEnded);
            } else {
                Main.main.Player.SaveData.CurrentLevel = Level;
                LevelUI.instance.RestartLevel();
            }
        }
    }

    private void OnEnable() {
        label.text = string.Format("{0}", Level);
        // A level is locked when it is above UnlockedLevel, so with UnlockedLevel 7, level 8 is
        // locked and level 7 is not.
        Locked = Main.main.Player.SaveData.UnlockedLevel < Level;
        Animator.SetBool("Locked", Locked);
        Animator.SetBool("Completed", Main.main.Player.LevelInfo(Level).Completed);
        Image.sprite = Main.main.Player.SaveData.CurrentLevel == Level ? Main.main.GameSpriteAtlas.GetSprite("book_level.selected") : Main.main.GameSpriteAtlas.GetSprite("book_level");
    }

    public void OnPointerEnter(PointerEventData eventData) {
        Animator.SetBool("MouseIsOver", true);
    }

    public void OnPointerExit(PointerEventData eventData) {
        Animator.SetBool("MouseIsOver", false);
    }

}
