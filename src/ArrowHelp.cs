/*
 * Shows and hides a four-way pointing arrow. Show activates the object, places it at the given
 * position, turns it to the chosen direction and fires the "Show" trigger. Hide, which a mouse
 * click also runs, fires "Hide" only while the object is active.
 */
using UnityEngine;

public class ArrowHelp : MonoBehaviour {
    public Animator Animator;
    public ArrowDirection ArrowDirection;

    public void Show(Vector3 pos, ArrowDirection _dir) {
        gameObject.SetActive(true);
        transform.position = pos;
        ArrowDirection = _dir;
        switch (_dir) {
            case ArrowDirection.Right:
                transform.localEulerAngles = Vector3.zero;
                break;
            case ArrowDirection.Down:
                // Directions turn clockwise in 90° steps from Right at zero, so Down is -90 and Up
                // is -270.
                transform.localEulerAngles = new Vector3(0, 0, -90);
                break;
            case ArrowDirection.Left:
                transform.localEulerAngles = new Vector3(0, 0, -180);
                break;
            case ArrowDirection.Up:
                transform.localEulerAngles = new Vector3(0, 0, -270);
                break;
        }

        // The opposite trigger is cleared first so that a pending "Hide" cannot play after this
        // show.
        Animator.ResetTrigger("Hide");
        Animator.SetTrigger("Show");
    }

    public void Hide() {
        if (gameObject.activeSelf) {
            Animator.ResetTrigger("Show");
            Animator.SetTrigger("Hide");
        }
    }

    public void OnMouseDown() {
        Hide();
    }
}
