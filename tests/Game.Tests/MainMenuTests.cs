/*
 * Checks the main menu scene: Campaign's delayed scene change, the music and sound toggles,
 * clearing saved data, quitting and the logo animation's sounds.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	public MainMenuTests() { Load("MainMenu"); }

	[Fact]
	public void CampaignFadesOutAndLoadsGamePlay()
	{
		Play("click MainMenuUIManager OnClickButtonCampaign\nwait 0.5");
		Assert.True(GameObject.Find("PanelEffectFadeInFadeOut").activeSelf);
		// The fade runs first, and GamePlay loads only after a further second.
		Assert.DoesNotContain("[scene] GamePlay", Output);
		Play("wait 1");
		Assert.Contains("[scene] GamePlay", Output);
		Assert.NotNull(Object.FindObjectOfType<UIManager>());
	}

	[Fact]
	public void SettingsToggleMusicAndSoundAndGoBack()
	{
		Play("click MainMenuUIManager OnClickButtonSetting");
		Assert.Null(GameObject.Find("PanelTextMenu"));
		// The MUSIC pref is empty at the start, which reads as on.
		Assert.Equal("MUSIC : ON", Text("TextMusicAudio"));
		Play("click MainMenuUIManager OnClickButtonSettingMusic\nclick MainMenuUIManager OnClickButtonSettingSound");
		Assert.Equal("MUSIC : OFF", Text("TextMusicAudio"));
		Assert.Equal("SOUND : OFF", Text("TextSoundAudio"));
		Assert.Equal("OFF", PlayerPrefs.GetString("SOUND"));
		int heard = Output.Length;
		Play("click MainMenuUIManager OnClickButtonBack");
		// Sound is now off, so the Back click logs no sound.
		Assert.DoesNotContain("[sound]", Output.Substring(heard));
		Assert.True(GameObject.Find("PanelTextMenu").activeSelf);
		Assert.Null(GameObject.Find("PanelSetting"));

		// Back on: the music plays again
		Play("click MainMenuUIManager OnClickButtonSettingMusic");
		Assert.Equal("ON", PlayerPrefs.GetString("MUSIC"));
		// Turning music back on restarts the menu track, so it is the last line logged.
		Assert.EndsWith("[music] MenuMusic", Output.Trim());
	}

	[Fact]
	public void ClearDataEmptiesThePrefs()
	{
		PlayerPrefs.SetInt("Coin", 50);
		Play("click MainMenuUIManager OnClickButtonClearData");
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		// Play returns false once Quit ends the command loop.
		Assert.False(Play("click MainMenuUIManager OnClickButtonQuit"));
		Assert.Contains("[quit]", Output);
	}

	[Fact]
	public void LogoAnimationPlaysItsThreeSounds()
	{
		Play("wait 2");
		int woosh = Output.IndexOf("[sound] BowWooshAudio"), background = Output.IndexOf("[sound] WooshAudio"), impact = Output.IndexOf("[sound] ImpactLogoAudio");
		Assert.True(woosh >= 0 && woosh < background && background < impact, Output);
		Play("wait 2");
		// The impact sound plays only once and does not repeat in the next 2 seconds.
		Assert.Single(Output.Split('\n'), l => l.Contains("ImpactLogoAudio"));
	}
}
