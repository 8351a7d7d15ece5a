using DG.Tweening;
using UnityEngine;

/// <summary>
/// A purchase's diamond bonus: a diamond flies to the diamond bar, and on arrival the amount goes to
/// the player's save.
/// </summary>
public static class DiamondBonus {
    public static void SpawnAquarium(Vector3 from, Vector3 to, int amount) {
        var diamond = new GameObject("DiamondBonus");
        diamond.transform.position = from;
        diamond.transform.DOMove(to, 1f).SetEase(Ease.InOutSine).OnComplete(delegate {
            Main.main.Player.SaveData.Diamonds += amount;
            Main.main.Save();
            Object.Destroy(diamond);
        });
    }
}
