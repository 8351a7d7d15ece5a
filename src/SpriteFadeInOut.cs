/*
 * Fades a SpriteRenderer or UI Image between transparent and its authored alpha over FadeTime
 * seconds. Awake stores that alpha and hides the object. FadeIn or FadeOut activates it, sets the
 * start alpha and a status, then Update interpolates each frame. While fading, Main's UI block is
 * renewed; at the end it is cleared and a one-shot callback runs. A finished fade-out also
 * deactivates the object. Enabled instances are kept in a static list, so FadeOutAll can fade all
 * of them out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteFadeInOut : MonoBehaviour
{
	/// <summary>
	/// Kept in step by OnEnable and OnDisable, so it holds only enabled instances.
	/// </summary>
	public static List<SpriteFadeInOut> SpriteListFadeInOut = new List<SpriteFadeInOut>();

	public float FadeTime = 1f;

	/// <summary>
	/// Seconds since the current fade started, clamped to FadeTime in Update.
	/// </summary>
	private float FadeTickCount;

	public SpriteRenderer _spriteNative;

	public Image _image;

	private int status;//0-idle, 1-fadein, 2-fadeout

	private Action OnFadeIn;

	private Action OnFadeOut;

	/// <summary>
	/// Alpha taken in Awake; fades run between 0 and this value.
	/// </summary>
	public float MaxAlpha;

	public Color Color {
		get
		{
			// Uses the SpriteRenderer if there is one, otherwise the Image.
			if (!this._spriteNative)
			{
				return this._image.color;
			}
			return this._spriteNative.color;
		}
	}

	private void Awake()
	{
		this._spriteNative = base.gameObject.GetComponent<SpriteRenderer>();
		this._image = base.gameObject.GetComponent<Image>();
		if (this._spriteNative)
		{
			this.MaxAlpha = this._spriteNative.color.a;
			// Starts transparent so that the first FadeIn rises from zero.
			this._spriteNative.color = new Color(this._spriteNative.color.r, this._spriteNative.color.g, this._spriteNative.color.b, 0f);
		}
		else
		{
			this.MaxAlpha = this._image.color.a;
			this._image.color = new Color(this._image.color.r, this._image.color.g, this._image.color.b, 0f);
		}
	}

	private void OnEnable()
	{
		SpriteListFadeInOut.Add(this);
	}

	private void OnDisable()
	{
		SpriteListFadeInOut.Remove(this);
	}

	private void Update()
	{
		if (this.status != 0)
		{
			if (Main.main)
			{
				// Renews the block each frame so that clicks are held off for the whole fade.
				Main.main.SetBlockedUITickCount(1f);
			}
			this.FadeTickCount += Time.deltaTime;
			if (this.FadeTickCount > this.FadeTime)
			{
				// Clamping makes the last frame land exactly on ratio 1. With FadeTime 1 and 0.6
				// seconds elapsed, a fade-in sets alpha to 0.6*MaxAlpha.
				this.FadeTickCount = this.FadeTime;
			}
			if (this.status == 1)
			{
				if (this._spriteNative)
				{
					this._spriteNative.color = new Color(this._spriteNative.color.r, this._spriteNative.color.g, this._spriteNative.color.b, Mathf.Lerp(0f, this.MaxAlpha, this.FadeTickCount / this.FadeTime));
				}
				if (this._image)
				{
					this._image.color = new Color(this._image.color.r, this._image.color.g, this._image.color.b, Mathf.Lerp(0f, this.MaxAlpha, this.FadeTickCount / this.FadeTime));
				}
				if (this.FadeTickCount >= this.FadeTime)
				{
					this.status = 0;
					if (Main.main)
					{
						Main.main.BlockedUITickCount = 0f;
					}
					if (this.OnFadeIn != null)
					{
						this.OnFadeIn();
						// Cleared after running so that a later fade without a callback does not
						// run it again.
						this.OnFadeIn = null;
					}
				}
			}
			if (this.status == 2)
			{
				if (this._spriteNative)
				{
					this._spriteNative.color = new Color(this._spriteNative.color.r, this._spriteNative.color.g, this._spriteNative.color.b, Mathf.Lerp(this.MaxAlpha, 0f, this.FadeTickCount / this.FadeTime));
				}
				if (this._image)
				{
					this._image.color = new Color(this._image.color.r, this._image.color.g, this._image.color.b, Mathf.Lerp(this.MaxAlpha, 0f, this.FadeTickCount / this.FadeTime));
				}
				if (this.FadeTickCount >= this.FadeTime)
				{
					this.status = 0;
					if (Main.main)
					{
						Main.main.BlockedUITickCount = 0f;
					}
					if (this.OnFadeOut != null)
					{
						this.OnFadeOut();
						this.OnFadeOut = null;
					}
					// Deactivation comes after the callback; OnDisable then removes the instance
					// from the static list.
					base.gameObject.SetActive(false);
				}
			}
		}
	}

	public void FadeIn()
	{
		// Activating first lets Update run. If the object was inactive, OnEnable also registers
		// it.
		base.gameObject.SetActive(true);
		if (this._spriteNative)
		{
			this._spriteNative.color = new Color(this._spriteNative.color.r, this._spriteNative.color.g, this._spriteNative.color.b, 0f);
		}
		if (this._image)
		{
			this._image.color = new Color(this._image.color.r, this._image.color.g, this._image.color.b, 0f);
		}
		this.FadeTickCount = 0f;
		this.status = 1;
	}

	public void FadeOut()
	{
		base.gameObject.SetActive(true);
		if (this._spriteNative)
		{
			this._spriteNative.color = new Color(this._spriteNative.color.r, this._spriteNative.color.g, this._spriteNative.color.b, MaxAlpha);
		}
		if (this._image)
		{
			this._image.color = new Color(this._image.color.r, this._image.color.g, this._image.color.b, MaxAlpha);
		}
		this.FadeTickCount = 0f;
		this.status = 2;
	}

	public static void FadeOutAll()
	{
		// Only enabled instances are in the list; each one restarts from MaxAlpha and is
		// deactivated when its fade ends.
		foreach (SpriteFadeInOut item in SpriteListFadeInOut)
		{
			item.FadeOut();
		}
	}

	public void FadeIn(Action exitNow)
	{
		// Stored before starting, replacing any callback still pending.
		this.OnFadeIn = exitNow;
		this.FadeIn();
	}

	public void FadeOut(Action exitNow)
	{
		this.OnFadeOut = exitNow;
		this.FadeOut();
	}
}
