using System;
using UnityEngine;

public static class SendMailCrossPlatform {
    /// <summary>
    /// Opens the mail program with a mailto link, subject and body escaped.
    /// </summary>
    public static void SendEmail(string to, string subject, string body) {
        Application.OpenURL("mailto:" + to + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
    }
}
