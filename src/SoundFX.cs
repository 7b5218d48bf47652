/*
 * Singleton one-shot sound player: other scripts pass one of the public clips to Play, or call
 * PlayGuiSnd for the interface click. PlayOneShot lets several clips overlap on the single source
 * created in Awake. Setting blockSounds makes both methods return before playing, but clips
 * already sounding keep going. OnDestroy clears Ins, so it stays null until another instance's
 * Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundFX : MonoBehaviour
{
	public static SoundFX Ins;

	public bool blockSounds;

	private AudioSource audioSrc;

	[Header("GUI")]
	public AudioClip guiSnd;
	public AudioClip chestOpenSnd;
	public AudioClip giveCoinsAfterAd;
	public AudioClip unlockSnd;
	public AudioClip logoSound;

	[Header("Spells")]
	public AudioClip spellSuccess;
	public AudioClip spellError;
	public AudioClip newSpell;
	public AudioClip defenceSpell;

	[Header("Hero Sounds")]
	public AudioClip witchAttk;
	public AudioClip witchDamage;
	public AudioClip graveSnd;
	public AudioClip backSlashSnd;
	public AudioClip heartDropSnd;
	public AudioClip gameCompleteFanfare;

	[Header("Enemy")]
	public AudioClip orcAttk;
	public AudioClip orcDamage;
	public AudioClip enemyDeath;

	[Header("FX")]
	public AudioClip flame;
	public AudioClip goldCoin;

	[Header("UX")]
	public AudioClip ssSnd;
	public AudioClip bestScoreSnd;
	public AudioClip newBaseSnd;
	public AudioClip dangerSnd;
	public AudioClip defenseAnnounce;

	private List<AudioClip> sfxList;

	private void Awake()
	{
		Ins = this;
		audioSrc = gameObject.AddComponent<AudioSource>();
		// A spatialBlend of 0 makes the source fully 2D, so loudness does not depend on distance
		// to the listener.
		audioSrc.spatialBlend = 0;
	}

	private void OnDestroy()
	{
		Ins = null;
	}

	public void Play(AudioClip _clip)
	{
		if (blockSounds)
			return;

		audioSrc.PlayOneShot(_clip);
	}

	public void PlayGuiSnd()
	{
		if (blockSounds)
			return;

		audioSrc.PlayOneShot(guiSnd);
	}
}
