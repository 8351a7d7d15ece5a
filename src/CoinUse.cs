using UnityEngine;

/// <summary>
/// Spends coins: a purchase's price leaves the player's save.
/// </summary>
public static class CoinUse {
    public static void SpawnAquarium(int price, Vector3 position) {
        Main.main.Player.SaveData.Coins -= price;
        Main.main.Save();
        Debug.Log(string.Format("-{0} coins at {1}", price, position));
    }
}
