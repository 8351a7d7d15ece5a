/*
 * Language toggle. OnEnable ticks it when the saved language name matches its own. A press applies
 * the name to I2 Localization, stores it in save data and refreshes the options flag sprite.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LanguageButton : MonoBehaviour, IPointerDownHandler
{
    public GameLanguage GameLanguage;
    public Toggle Toggle;

    private void OnEnable()
    {
        this.Toggle.isOn = (Main.main.SaveData.GameLanguage == this.GameLanguage.AsLanguageName());
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        LocalizationManager.CurrentLanguage = this.GameLanguage.AsLanguageName();
        Main.main.SaveData.GameLanguage = this.GameLanguage.AsLanguageName();
        formOptions.instance.UpdateFlagSprite();
    }
}
