using UnityEngine;

/// <summary>
/// Plays the game's sound effects and its looping background music. Effects are picked by their
/// index into effects; the enums below name those indices.
/// </summary>
public class CSSoundManager : MonoBehaviour {

	public static CSSoundManager Instance;

	/// <summary>
	/// Indexed by SoundEffects: the scene supplies 52 clips (0-51).
	/// </summary>
	public AudioClip[] effects;
	/// <summary>
	/// Indexed by MusicType: BG_MUSIC_GAME, BG_MUSIC_SLOT, BG_MUSIC_QUEST.
	/// </summary>
	public AudioClip[] music;

	/// <summary>
	/// Upgrade cell sounds, cast to int by CSUpgradeCell.
	/// </summary>
	public enum FX_Sounds
	{
		BUY_SFX = (int)SoundEffects.sfx_buy,
		CANT_BUY_SFX = (int)SoundEffects.sfx_cant_buy
	}

	AudioSource effectsSource;
	AudioSource musicSource;

	void Awake()
	{
		Instance = this;
		effectsSource = gameObject.AddComponent<AudioSource>();
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	void Start()
	{
		UpdateMusic(MusicType.BG_MUSIC_GAME);
	}

	public void PlaySoundEffect(int index)
	{
		effectsSource.PlayOneShot(effects[index], 1f);
	}

	public void PlaySoundEffect(SoundType type)
	{
		PlaySoundEffect((int)type);
	}

	public void PlaySoundEffect(SFXType type)
	{
		PlaySoundEffect((int)type);
	}

	public void PlaySoundEffectFile(AudioClip clip, float volume)
	{
		effectsSource.PlayOneShot(clip, volume);
	}

	/// <summary>
	/// Replaces the looping music with the track of that type.
	/// </summary>
	public void UpdateMusic(MusicType type)
	{
		musicSource.Stop();
		musicSource.clip = music[(int)type];
		musicSource.Play();
	}
}

/// <summary>
/// Every index into CSSoundManager.effects. The numbers are fixed: a coin drop plays a random
/// index 0-3, combos play sfx_multi_coin1 + 0..2, and a
/// special coin plays sfx_wall_break_special_drop1 + 0..2, one entry per element of
/// CSCoin_Donater.specialCoinEffects (3). SoundType, SFXType and CSSoundManager.FX_Sounds name
/// entries of this list. 36, 37, 40-46 and 48 are unused.
/// </summary>
public enum SoundEffects
{
	sfx_coin_drop1 = 0,
	sfx_coin_drop2 = 1,
	sfx_coin_drop3 = 2,
	sfx_coin_drop4 = 3,
	sfx_multi_coin1 = 4,
	sfx_multi_coin2 = 5,
	sfx_multi_coin3 = 6,
	sfx_multi_coin4 = 7,
	sfx_multi_coin5 = 8,
	sfx_multi_coin6 = 9,
	sfx_multi_coin7 = 10,
	sfx_empty_tap = 11,
	sfx_prize_bounce1 = 12,
	sfx_wall_break_special_drop1 = 13,
	sfx_wall_break_special_drop2 = 14,
	sfx_wall_break_special_drop3 = 15,
	sfx_special_coin_drop = 16,
	sfx_money1table_big_coin = 17,
	sfx_cave_star_gift4 = 18,
	sfx_spcoin_anim2 = 19,
	sfx_rainbow = 20,
	sfx_spcoin_stars = 21,
	sfx_star_recharged = 22,
	sfx_diamond = 23,
	sfx_live_santa = 24,
	sfx_gift_fell_off = 25,
	sfx_dozer_forward = 26,
	sfx_level_up = 27,
	sfx_empty_bar = 28,
	sfx_shake = 29,
	sfx_coin_regen = 30,
	sfx_desert_storm_start = 31,
	sfx_desert_storm_loop = 32,
	sfx_sheep = 33,
	sfx_buy = 34,
	sfx_cant_buy = 35,
	sfx_stats_bounce = 38,
	sfx_stats_slide = 39,
	sfx_special_coin_fell_off = 47,
	sfx_cell_unlock_done = 49,
	sfx_cell_unlock = 50,
	sfx_quest_unlock_done = 51
}

/// <summary>
/// HUD sounds of CSGUIManager; the values are SoundEffects indices.
/// </summary>
public enum SoundType
{
	LevelUp = (int)SoundEffects.sfx_level_up,
	EmptyBar = (int)SoundEffects.sfx_empty_bar,
	BarDemo = (int)SoundEffects.sfx_shake,
	CoinFlip = (int)SoundEffects.sfx_coin_regen
}

/// <summary>
/// Desert storm and welcome-back sounds; the values are SoundEffects indices.
/// </summary>
public enum SFXType
{
	DesertStormStart = (int)SoundEffects.sfx_desert_storm_start,
	DesertStormLoop = (int)SoundEffects.sfx_desert_storm_loop,
	Sheep = (int)SoundEffects.sfx_sheep
}
