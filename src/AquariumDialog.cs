/*
 * Runs a one-off tutorial or story dialog as a queue of localization keys. Show loads the queue,
 * resets state, lowers playlist music and calls ShowNext. Each later ShowNext, one per click,
 * either finishes a line that is still typing or moves to the next key. An empty queue records the
 * tag in save data so it is not shown again, then closes the dialog. OnDisable restores the music
 * and runs the hide callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AquariumDialog : MonoBehaviour
{
	public TextMeshProUGUI labelDialogText;

	public TextMeshProUGUI labelClickToContinue;

	public RectTransform HelpMask;

	public List<string> DialogsList;

	public string Tag;

	/// <summary>
	/// True while the current line's typing tween runs; ShowNext reads it to choose between
	/// finishing the line and advancing.
	/// </summary>
	public bool ShowintText;

	public Action OnShow;

	public Action OnHide;

	/// <summary>
	/// Forces the first ShowNext after Show to advance even if ShowintText was left true by an
	/// earlier dialog.
	/// </summary>
	public bool First = true;

	public string CurrentDialogVoiceOver = "";

	public void Show(string tag, string[] dialogs, Action onShow = null, Action onHide = null)
	{
		Tag = tag;
		DialogsList = dialogs.ToList();
		First = true;
		OnShow = onShow;
		OnHide = onHide;
		HelpMask.gameObject.SetActive(true);
		HelpMask.sizeDelta = Vector2.zero;
		Dialogs.ShowDialog(base.gameObject);
		// Ducks playlist music to 15% over 2 seconds under the voice-over; OnDisable fades it back
		// to full.
		MasterAudio.FadeAllPlaylistsToVolume(0.15f, 2f);
		ShowNext();
	}

	public void ShowCompleted()
	{
		if (OnShow != null)
		{
			OnShow();
		}
	}

	private void OnEnable()
	{
		// Resets the voice group to full volume because OnDisable fades it out.
		MasterAudio.SetGroupVolume("gamedialog", 1f);
	}

	public void OnDisable()
	{
		MasterAudio.FadeAllPlaylistsToVolume(1f, 1f);
		MasterAudio.FadeOutAllOfSound("gamedialog", 0.5f);
		if (OnHide != null)
		{
			OnHide();
		}
	}

	public void ShowNext()
	{
		if (!First && ShowintText)
		{
			// A click while typing jumps the tween to its end instead of skipping the line.
			labelDialogText.DOKill(true);
			ShowintText = false;
		}
		else
		{
			First = false;
			if (DialogsList.Count > 0)
			{
				// The translated text may contain {0}, which is replaced by the player's name.
				labelDialogText.text = string.Format(LocalizationManager.GetTranslation(DialogsList[0]), Main.main.Player.Name);
				CurrentDialogVoiceOver = DialogsList[0];
				var voiceOver = CurrentDialogVoiceOver;
				labelDialogText.maxVisibleCharacters = 0;
				
				// Run on this dialog, so a close before the delay also drops its line.
				GameUtils.DelayedEvent(this, 0.6f, () => MasterAudio.PlaySound("gamedialog", 1f, null, 0f, voiceOver, null, false, false));
				
				DialogsList.RemoveAt(0);
				ShowintText = true;
				labelClickToContinue.ChangeAlpha(0);
				
				// With SetSpeedBased, 45 is characters per second rather than a duration. A
				// 90-character line types in 2 seconds after a 0.8 second delay, then the continue
				// prompt fades in.
				labelDialogText.DOMaxVisibleCharacters(labelDialogText.text.Length, 45f).SetEase(Ease.Linear).SetDelay(0.8f).OnComplete(delegate
				{
					ShowintText = false;
					labelClickToContinue.DOFade(1f, 0.5f);
				}).SetSpeedBased();
			}
			else
			{
				// The saved tag is what makes AquariumUI.CheckDialog decline this dialog later.
				Main.main.Player.SaveData.AquariumDialogs.Add(Tag);
				Dialogs.CloseDialog(base.gameObject);
				Main.main.Save();
			}
		}
	}
}
