/*
 * Asset for a shop item: sprites, price, diamond bonus and unlock level. Locked holds while the
 * player's UnlockedLevel is below UnlockOnLevel; for example, an item unlocking at level 5 is
 * locked at level 4.
 */
using NaughtyAttributes;
using UnityEngine;

[CreateAssetMenu(fileName = "Store Item", menuName = "Store Item", order = 1)]
public class StoreItem : ScriptableObject
{
	public Sprite ItemSprite;

	public Sprite ItemSpriteStore;

	[BoxGroup("Configuration")]
	public int Price;

	[BoxGroup("Configuration")]
	public int DiamondBonus;

	[BoxGroup("Configuration")]
	public int UnlockOnLevel;

	public bool Locked {
		get {
			return Main.main.Player.SaveData.UnlockedLevel < this.UnlockOnLevel;
		}
	}

	/// <summary>
	/// Editor button that names the asset after its sprite. The asset name is the saved purchase
	/// key, so renaming changes which stored purchase matches.
	/// </summary>
	[Button("Rename")]
	private void Rename()
	{
		base.name = ItemSprite.name;
	}
}
