using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and closes dialog windows and tells whether any is still open.
/// </summary>
public static class Dialogs {
    public static List<GameObject> Visible = new List<GameObject>();

    public static bool IsThereAnyVisible {
        get {
            Visible.RemoveAll(d => !d || !d.activeInHierarchy);
            return Visible.Count > 0;
        }
    }

    /// <summary>
    /// Once the dialog is up, its scripts get ShowCompleted.
    /// </summary>
    public static void ShowDialog(GameObject dialog) {
        if (!Visible.Contains(dialog)) {
            Visible.Add(dialog);
        }
        dialog.SetActive(true);
        dialog.SendMessage("ShowCompleted", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// order counts down from the top of the dialog's siblings: 0 draws it above all of them.
    /// </summary>
    public static void ShowDialog(Dialog dialog, int order = 0, Action onClosed = null) {
        if (dialog.transform.parent != null) {
            dialog.transform.SetSiblingIndex(dialog.transform.parent.childCount - 1 - order);
        }
        ShowDialog(dialog.gameObject);
        dialog.OnClosed = onClosed;
    }

    public static void CloseDialog(GameObject dialog) {
        Visible.Remove(dialog);
        dialog.SetActive(false);
    }

    public static void CloseDialog(Dialog dialog) {
        CloseDialog(dialog.gameObject);
    }
}
