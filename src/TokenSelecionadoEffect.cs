/*
 * Setting Active to true starts an endless yoyo squash of ObjectToScale toward (0.95, 0.85).
 * Setting it to false kills that tween and eases the scale back to one over 0.2 s. Setting the
 * value it already holds changes nothing.
 */
using DG.Tweening;
using UnityEngine;

public class TokenSelecionadoEffect : MonoBehaviour {

    private bool _active;

    public Token Token;

    public GameObject ObjectToScale;

    public bool Active {
        get {
            return _active;
        }
        set {
            if (!value && _active) {
                SelectedEffect.Kill(true);
                ObjectToScale.transform.DOScale(Vector3.one, 0.2f);
            }
            if (!_active && value) {
                SelectedEffect = ObjectToScale.transform.DOScale(new Vector3(0.95f, 0.85f, 1), 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }
            _active = value;
        }
    }

    private Tweener SelectedEffect;

    private void Awake() {
        Token = gameObject.GetComponent<Token>();

    }
}
