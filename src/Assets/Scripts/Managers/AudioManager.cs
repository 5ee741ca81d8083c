/*
 * Plays the game's music and one-shot sounds through two AudioSources and keeps their mute state
 * in the "MUSIC" and "SOUND" PlayerPrefs. Awake makes the first instance the shared one and
 * applies the stored mute flags. Start then begins the menu track. Every public Play method passes
 * one inspector-assigned clip either to PlayMusic, which swaps the looping track, or to PlaySound,
 * which layers a one-shot on the sound source. The two Setting methods flip a stored flag and
 * apply it at once to the matching source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// MusicSource holds the single looping track and SoundSource carries overlapping one-shots, so
    /// muting one leaves the other playing.
    /// </summary>
    public AudioSource MusicSource;
    public AudioSource SoundSource;

    [Header("Music")]
    public AudioClip MenuMusic;
    public AudioClip GamePlayMusic;
    public AudioClip BattleMusic;

    [Header("Sound")]
    public AudioClip ClickAudio;
    public AudioClip ArrowShootAudio;
    public AudioClip AudioBossDeath;
    public AudioClip AudioDefeat;
    public AudioClip AudioGetCoin;
    public AudioClip AudioSpellFireHell;
    public AudioClip AudioSpellPlagueBane;
    public AudioClip AudioStoneGolemBreak;
    public AudioClip AudioSword;
    public AudioClip AudioVictory;
    public AudioClip BowWooshAudio;
    public AudioClip ChainAudio;
    public AudioClip EnemyBurstAudio;
    public AudioClip EnemySkeletonDeathAudio;
    public AudioClip ExplosionAudio;
    public AudioClip FireBallAudio;
    public AudioClip FleshAudio;
    public AudioClip ImpactLogoAudio;
    public AudioClip LevelUpAudio;
    public AudioClip PickUpAudio;
    public AudioClip PotionPicupAudio;
    public AudioClip ResetAudio;
    public AudioClip SpellFrigidBlastAudio;
    public AudioClip SpellArmyUndeadAudio;
    public AudioClip SpellFireBallExplosionAudio;
    public AudioClip SpellGargoyleAudio;
    public AudioClip SpellIceShardAudio;
    public AudioClip SpellIceShardExplosionAudio;
    public AudioClip SpellWallOfFireAudio;
    public AudioClip SpellWintersFreezeAudio;
    public AudioClip StoneGolemSuckAudio;
    public AudioClip UiCloseAudio;
    public AudioClip UiDropAudio;
    public AudioClip UiOpenAudio;
    public AudioClip UpgradeAudio;
    public AudioClip WooshAudio;

    /// <summary>
    /// Only the first AudioManager to wake sets this field; any later one leaves it pointing at the
    /// first.
    /// </summary>
    public static AudioManager instance = null;

    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // A second manager is not reachable through Instance, but it still applies the mute flags
        // below to its own sources.
        if (instance == null)
        {
            instance = this;
        }

        // Only the exact value "OFF" mutes, so a missing or empty key reads as on and a fresh
        // PlayerPrefs file starts with audio.
        MusicSource.mute = PlayerPrefs.GetString("MUSIC") == "OFF";
        SoundSource.mute = PlayerPrefs.GetString("SOUND") == "OFF";
    }

    void Start()
    {
        // Start runs after Awake, so the mute flags are already set when the menu track begins.
        PlayMenuMusic();
    }

    // Music //
    void PlayMusic(AudioClip _clip)
    {
        // Stopping before the clip is swapped ends the old track at once; the new clip loops until
        // the next PlayMusic call.
        MusicSource.Stop();
        MusicSource.clip = _clip;
        MusicSource.loop = true;
        MusicSource.Play();
    }

    public void PlayMenuMusic() { PlayMusic(MenuMusic); }
    public void PlayGamePlayMusic() { PlayMusic(GamePlayMusic); }
    public void PlayBattleAudio() { PlayMusic(BattleMusic); }
    //End

    // Sound //
    void PlaySound(AudioClip _clip)
    {
        // PlayOneShot leaves SoundSource.clip unchanged and lets sounds overlap; on a muted source
        // they play unheard.
        SoundSource.PlayOneShot(_clip);
    }

    public void PlayClickAudio() { PlaySound(ClickAudio); }
    public void PlayArrowShootAudio() { PlaySound(ArrowShootAudio); }
    public void PlayAudioBossDeath() { PlaySound(AudioBossDeath); }
    public void PlayAudioDefeat() { PlaySound(AudioDefeat); }
    public void PlayAudioGetCoin() { PlaySound(AudioGetCoin); }
    public void PlayAudioSpellFireHell() { PlaySound(AudioSpellFireHell); }
    public void PlayAudioSpellPlagueBane() { PlaySound(AudioSpellPlagueBane); }
    public void PlayAudioStoneGolemBreak() { PlaySound(AudioStoneGolemBreak); }
    public void PlayAudioSword() { PlaySound(AudioSword); }
    public void PlayAudioVictory() { PlaySound(AudioVictory); }
    public void PlayBowWooshAudio() { PlaySound(BowWooshAudio); }
    public void PlayChainAudio() { PlaySound(ChainAudio); }
    public void PlayEnemyBurstAudio() { PlaySound(EnemyBurstAudio); }
    public void PlayEnemySkeletonDeathAudio() { PlaySound(EnemySkeletonDeathAudio); }
    public void PlayExplosionAudio() { PlaySound(ExplosionAudio); }
    public void PlayFireBallAudio() { PlaySound(FireBallAudio); }
    public void PlayFleshAudio() { PlaySound(FleshAudio); }
    public void PlayImpactLogoAudio() { PlaySound(ImpactLogoAudio); }
    public void PlayLevelUpAudio() { PlaySound(LevelUpAudio); }
    public void PlayPickUp() { PlaySound(PickUpAudio); }
    public void PlayPotionPicupAudio() { PlaySound(PotionPicupAudio); }
    public void PlayResetAudio() { PlaySound(ResetAudio); }
    public void PlaySpellFrigidBlastAudio() { PlaySound(SpellFrigidBlastAudio); }
    public void PlaySpellArmyUndeadAudio() { PlaySound(SpellArmyUndeadAudio); }
    public void PlaySpellFireBallExplosionAudio() { PlaySound(SpellFireBallExplosionAudio); }
    public void PlaySpellGargoyleAudio() { PlaySound(SpellGargoyleAudio); }
    public void PlaySpellIceShardAudio() { PlaySound(SpellIceShardAudio); }
    public void PlaySpellIceShardExplosionAudio() { PlaySound(SpellIceShardExplosionAudio); }
    public void PlaySpellWallOfFireAudio() { PlaySound(SpellWallOfFireAudio); }
    public void PlaySpellWintersFreezeAudio() { PlaySound(SpellWintersFreezeAudio); }
    public void PlayStoneGolemSuck() { PlaySound(StoneGolemSuckAudio); }
    public void PlayUiCloseAudio() { PlaySound(UiCloseAudio); }
    public void PlayUiDropAudio() { PlaySound(UiDropAudio); }
    public void PlayUiOpenAudio() { PlaySound(UiOpenAudio); }
    public void PlayUpgradeAudio() { PlaySound(UpgradeAudio); }
    public void PlayWoosh() { PlaySound(WooshAudio); }
    //End

    //Setting Audio: "ON" / "OFF", empty reads as ON //
    public void SettingMusic()
    {
        // SwitchSetting returns true when the setting was on and is now stored as "OFF", so its
        // result is the new mute value.
        MusicSource.mute = SwitchSetting("MUSIC");
        // Unmuting restarts whichever clip the last PlayMusic call set, so in the menu the menu
        // track plays again.
        if (!MusicSource.mute)
            MusicSource.Play();
    }

    public void SettingSound()
    {
        // No Play call is needed here, because each one-shot starts fresh when it is triggered.
        SoundSource.mute = SwitchSetting("SOUND");
    }

    bool SwitchSetting(string _audioName)
    {
        // With "ON" or "" stored, isOff is true: "OFF" is written and true (muted) is returned.
        // With "OFF" stored, isOff is false: "ON" is written and false is returned.
        bool isOff = PlayerPrefs.GetString(_audioName) != "OFF";
        PlayerPrefs.SetString(_audioName, isOff ? "OFF" : "ON");
        return isOff;
    }
    //End
}
