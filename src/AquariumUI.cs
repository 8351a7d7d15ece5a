/*
 * Drives the aquarium hub screen: buttons, item visibility, and the switch to and from a level.
 * OnEnable disables the board, shows the bought items and checks dialogs. Update checks dialogs
 * again on every frame when no dialog is visible and the UI is not blocked. CheckDialogs goes
 * through conditions on unlocked level and purchases. CheckDialog starts a dialog only when its
 * tag is not yet saved. Play and BackToAquarium cross-fade a background canvas whose camera depth
 * is raised during the fade. This keeps the level load and teardown covered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using NaughtyAttributes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AquariumUI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. AquariumItem.Buy reads DiamondBar through it.
	/// </summary>
	public static AquariumUI instance;

	[Header("Loading")]
	public GameObject Level;//canvas level loading and GamePlayObject

	public GameObject CameraLevel;

	public CanvasGroup CanvasGroupBackground;

	[Header("Help")]
	public RectTransform btPlay;

	public RectTransform btShop;

	public RectTransform btBook;

	public RectTransform btBuy;

	public RectTransform TabDecoration;

	public ArrowHelp ArrowHelp;

	public StoreItemCard btFirstFish;

	public ArrowHelp ArrowFirstFish;

	public StoreItemCard btFirstDecoration;

	public ArrowHelp ArrowFirstDecoration;

	public List<AquariumItem> AquariumItems = new List<AquariumItem>();

	public StoreItemCard Clownfish;

	public StoreItemCard SeaHorse;

	public StoreItemCard PufferFish;

	public StoreItemCard RedHind;

	public StoreItemCard Octopus;

	public StoreItemCard CreepyHand;

	public StoreItemCard BlackCat;

	public StoreItemCard Cauldron;

	public StoreItemCard WitchStatue;

	[Header("Editor")]
	public AquariumDialog AquariumDialog;

	public RectTransform btRemmoveAds;

	public Camera CameraAquarium;

	public RectTransform DiamondBar;

	public frameShop frameShop;

	public ParticleSystem WaterBubbles;

	public Dialog formMemu;

	public Animator InterfaceAnimator;

	/// <summary>
	/// Set by ViewSanctuarium. The next mouse press in Update clears it and shows the interface
	/// again.
	/// </summary>
	public bool HideInterface;

	

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		this.WaterBubbles.Play();
	}

	private void OnEnable()
	{
		// The board stays disabled while the aquarium is shown. Play enables it again.
		Board.board.enabled = false;
		foreach (AquariumItem aquariumItem in this.AquariumItems)
		{
			aquariumItem.ShowIfBought();
		}
		this.CheckDialogs();
		Main.main.UnityAdsHelper.CheckAds();
	}

	public void Menu()
	{
		Dialogs.ShowDialog(this.formMemu);
	}

	public void MainMenu()
	{
		LoadingScreen.LoadLevel("mainmenu");
	}

	public void Options()
	{
		Dialogs.ShowDialog(Main.main.formOptions);
	}

	

	public void Update()
	{
		if (Main.main.isCheatEnabled && Input.GetKeyDown(KeyCode.U))
		{
			Main.main.Player.SaveData.UnlockedLevel = 100;
		}
		if (this.HideInterface && Input.GetMouseButtonDown(0))
		{
			this.HideInterface = false;
			this.InterfaceAnimator.SetTrigger("Show");
		}
		// Polling lets dialogs unlocked by purchases or by closing other dialogs appear as soon as
		// nothing else is open.
		if (!Dialogs.IsThereAnyVisible && !Main.main.IsUiBlocked)
		{
			this.CheckDialogs();
		}
		this.btRemmoveAds.gameObject.SetActive(!Main.main.SaveData.UnlockedGame);
	}

	public void Play()
	{
		// A demo build stops after level 50; for example, CurrentLevel 51 shows the demo-ended
		// dialog instead of loading.
		if (Main.main.Config.Demo && Main.main.Player.SaveData.CurrentLevel > 50)
		{
			Dialogs.ShowDialog(Main.main.formDemoEnded);
		}
		else
		{
			Board.board.enabled = true;
			this.WaterBubbles.Stop();
			this.Level.gameObject.SetActive(true);
			BoardSaveLoad.Instance.Load(Main.main.Player.SaveData.CurrentLevel, Main.main.Player.SaveData.Difficulty, true, true);
			Board.board.LoadBackground();
			// Depth 10 puts the fading canvas above the other cameras. It goes from clear to
			// opaque in 0.5 seconds, then drops back to -2 once the level camera is on and the
			// aquarium is deactivated.
			this.CanvasGroupBackground.GetComponent<Camera>().depth = 10f;
			this.CanvasGroupBackground.alpha = 0f;
			this.CanvasGroupBackground.DOFade(1f, 0.5f).OnComplete(delegate
			{
				this.CanvasGroupBackground.GetComponent<Camera>().depth = -2f;
				this.CameraLevel.gameObject.SetActive(true);
				base.gameObject.SetActive(false);
			});
		}
	}

	internal void BackToAquarium()
	{
		this.CanvasGroupBackground.GetComponent<Camera>().depth = 10f;
		// Activating first runs OnEnable, which refreshes items and dialogs under the opaque
		// cover. The level is unloaded only once the fade-out ends.
		base.gameObject.SetActive(true);
		this.CanvasGroupBackground.DOFade(0f, 0.5f).OnComplete(delegate
		{
			this.WaterBubbles.Play();
			Board.board.UnloadBackground();
			BoardSaveLoad.ClearCurrentBoard();
			this.CanvasGroupBackground.GetComponent<Camera>().depth = -2f;
			this.CameraLevel.gameObject.SetActive(false);
			base.gameObject.SetActive(true);
		});
	}

	public void Shop()
	{
		Dialogs.ShowDialog(this.frameShop.gameObject);
	}

	public void Book()
	{
		// Hides the arrow, which the free-play hint points at the Book button.
		this.ArrowHelp.Hide();
		Main.main.frameBook.Show(true);
	}

	public void CheckDialog(string tag, string[] dialogs, Action onShow = null, Action onHide = null)
	{
		// Declines while the dialog object is active, another dialog is visible, the UI is
		// blocked, or the tag is already saved. Later checks in the same pass are skipped once
		// Show has made the dialog active.
		if (!this.AquariumDialog.gameObject.activeSelf && !Dialogs.IsThereAnyVisible && !Main.main.IsUiBlocked && !Main.main.Player.SaveData.AquariumDialogs.Contains(tag))
		{
			this.AquariumDialog.Show(tag, dialogs, onShow, onHide);
		}
	}

	private void CheckDialogs()
	{
		// Level checks use equality, so each fires only while UnlockedLevel is exactly that value;
		// for example, dialog1 cannot start once level 2 is unlocked.
		if (Main.main.Player.SaveData.UnlockedLevel == 1)
		{
			CheckDialog("dialog1", new string[3]
			{
			"dialog1",
			"dialog2",
			"dialog3"
			}, null, delegate
			{
				// After the first dialogs close, an arrow points down at Play from 150 units above
				// it.
				ArrowHelp.Show(GameUtils.Translate(btPlay.transform.position, 0, 150, 0), ArrowDirection.Down);
			});
		}
		if (Main.main.Player.SaveData.UnlockedLevel == 2)
		{
			CheckDialog("dialog4", new string[1]
			{
			"dialog4"
			}, null, delegate
			{
				ArrowHelp.Show(GameUtils.Translate(btShop.transform.position, 0, 150, 0), ArrowDirection.Down);
			});
			// dialog5 runs after the first fish is bought. In one pass it is reached after
			// dialog4, so dialog4 goes first if it is still unseen.
			if (btFirstFish.Bought)
			{
				CheckDialog("dialog5", new string[1]
				{
				"dialog5"
				});
			}
		}
		if (Main.main.Player.SaveData.UnlockedLevel == 3)
		{
			CheckDialog("dialog6", new string[1]
			{
			"dialog6"
			}, null, delegate
			{
				ArrowHelp.Show(GameUtils.Translate(btShop.transform.position, 0, 150, 0), ArrowDirection.Down);
			});
			if (btFirstDecoration.Bought)
			{
				CheckDialog("dialog7", new string[1]
				{
				"dialog7"
				});
			}
		}
		// Purchase dialogs depend only on each card's Bought flag, not on level.
		if (Clownfish.Bought)
		{
			CheckDialog("dialog8", new string[1]
			{
			"dialog8"
			});
		}
		if (SeaHorse.Bought)
		{
			CheckDialog("dialog9", new string[1]
			{
			"dialog9"
			});
		}
		if (PufferFish.Bought)
		{
			CheckDialog("dialog10", new string[1]
			{
			"dialog10"
			});
		}
		if (RedHind.Bought)
		{
			CheckDialog("dialog11", new string[1]
			{
			"dialog11"
			});
		}
		if (Octopus.Bought)
		{
			CheckDialog("dialog12", new string[1]
			{
			"dialog12"
			});
		}
		if (CreepyHand.Bought)
		{
			CheckDialog("dialog13", new string[1]
			{
			"dialog13"
			});
		}
		if (BlackCat.Bought)
		{
			CheckDialog("dialog14", new string[1]
			{
			"dialog14"
			});
		}
		if (Cauldron.Bought)
		{
			CheckDialog("dialog15", new string[1]
			{
			"dialog15"
			});
		}
		if (WitchStatue.Bought)
		{
			CheckDialog("dialog16", new string[1]
			{
			"dialog16"
			});
		}
		if (Main.main.Player.SaveData.UnlockedLevel == 11)
		{
			CheckDialog("dialog19", new string[1]
			{
			"dialog19"
			});
		}
		if (Main.main.Player.SaveData.UnlockedLevel == 16)
		{
			CheckDialog("dialog17", new string[1]
			{
			"dialog17"
			});
		}
		if (Main.main.Player.SaveData.UnlockedLevel == 26)
		{
			CheckDialog("dialog20", new string[1]
			{
			"dialog20"
			});
		}
		if (Main.main.Player.SaveData.UnlockedLevel == 41)
		{
			CheckDialog("dialog18", new string[1]
			{
			"dialog18"
			});
		}
		// Runs when every shop card is bought; see EverythingIsBought.
		if (EverythingIsBought)
		{
			CheckDialog("game_end1", new string[2]
			{
			"game_end1",
			"game_end2"
			});
		}
		// Past level 100 the free-play hint is gated by NeedShowEnd. The flag is cleared once the
		// hint shows, so a hint that CheckDialog declines is tried again. CurrentLevel wraps back to 1.
		if (Main.main.Player.SaveData.UnlockedLevel > 100)
		{
			if (Main.main.Player.SaveData.NeedShowEnd)
			{
				CheckDialog("help_freeplay", new string[1]
				{
				"help_freeplay"
				}, delegate
				{
					Main.main.Player.SaveData.NeedShowEnd = false;
					// Sets the arrow 150 units below Book and points it up.
					ArrowHelp.Show(GameUtils.Translate(btBook.transform.position, 0, -150, 0), ArrowDirection.Up);
				}, delegate
				{
					ArrowHelp.Hide();
				});
			}
			if (Main.main.Player.SaveData.CurrentLevel > 100)
			{
				// Resets the current level to 1 once it passes 100.
				Main.main.Player.SaveData.CurrentLevel = 1;
			}
		}
	}

	public bool EverythingIsBought
	{
		get
		{
			// True when no card is unbought, which includes an empty card list.
			return !this.frameShop.StoreItemCards.Exists((StoreItemCard c) => !c.Bought);
		}
	}

	public void ViewSanctuarium()
	{
		// Hides the interface to give an unobstructed view; Update brings it back on the next
		// click.
		this.InterfaceAnimator.SetTrigger("Hide");
		this.HideInterface = true;
		Dialogs.CloseDialog(this.formMemu);
	}

	public void RemoveAds()
	{
		Dialogs.ShowDialog(Main.main.formUnlockGame);
	}
}
