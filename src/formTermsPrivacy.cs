/*
 * Terms and privacy dialog: two buttons open the policy pages, and Close records acceptance in
 * PlayerPrefs before saving through Main.main.
 */
using UnityEngine;

public class formTermsPrivacy : MonoBehaviour
{
    public void Privacy()
    {
        Application.OpenURL("http://www.samplestudio.example/policy/");
    }

    public void Terms()
    {
        Application.OpenURL("http://www.samplestudio.example/terms/");
    }

    public void Close()
    {
        PlayerPrefs.SetInt("TermsPrivacyAccepted", 1);
        Main.main.Save();
        Dialogs.CloseDialog(gameObject);
    }

    private void OnDisable()
    {
        Debug.Log("Privacy Ready");
    }
}
