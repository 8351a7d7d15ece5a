using System;
using UnityEngine;

/// <summary>
/// A dialog window, shown and closed through Dialogs. OnClosed runs once when it closes.
/// </summary>
public class Dialog : MonoBehaviour {
    public Action OnClosed;

    void OnDisable() {
        var closed = OnClosed;
        OnClosed = null;
        if (closed != null) {
            closed();
        }
    }
}
