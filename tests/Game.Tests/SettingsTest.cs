/*
 * Drives the menu scene through step strings ("set:", "click:") and checks the engine state each
 * setting changes, along with the controls shown on the next start. Mixer, quality, screen, shader
 * and input values must change as soon as a control moves, but nothing is written to PlayerPrefs
 * until save is clicked. Clearing GameMaster's "_saveSettings" field and calling Host.reset stands
 * in for a restart, so later asserts read what was stored. The language tests check that localized
 * texts follow the chosen or machine language, falling back to English.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 19: the settings menu; job 20: texts follow the language.</summary>
public class SettingsTest : EngineTest
{
	/// <summary>
	/// Looks up a scene object by name through the base class's find and returns its component of
	/// type T.
	/// </summary>
	static T control<T>(string name) where T : Component { return find(name).GetComponent<T>(); }
	/// <summary>
	/// Reads an exposed parameter from the audio mixer held by GameMaster's audioSettings; the bool
	/// returned by GetFloat is not checked.
	/// </summary>
	static float mixer(string name) { one<GameMaster>().audioSettings.audioMixer.GetFloat(name, out float v); return v; }

	[Fact]
	public void settingsChangeWhenSetAndComeBackAfterSave()
	{
		// Each "set:" step moves one named control, so its listener applies the value at once.
		play("menu", "set:music=5", "set:effects=2", "set:quality=2", "set:resolution=0", "set:fullscreen=false", "set:brightness=3", "set:controls=1");
		Assert.Equal(-6, mixer("musicVolume"), 3);
		// The effects slider value is stored in tenths, so 2 reads back as 0.2.
		Assert.Equal(0.2f, AudioSettings.getAudioParam(AudioSettings.TAudio.effectsVolume, 0), 3);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(1280, Screen.width);
		Assert.False(Screen.fullScreen);
		Assert.Equal(0.3f, Shader.GetGlobalFloat("_Brightness"), 3);
		Assert.Equal(1, InputGame.opControler);
		// Changes alone persist nothing; only the save click below writes the "settings" key.
		Assert.False(PlayerPrefs.HasKey("settings"));

		run("click:save");
		set(typeof(GameMaster), "_saveSettings", null);
		// After the reset, the controls below can only hold these values if they were reloaded
		// from the saved settings.
		Host.reset();
		play("menu");
		Assert.Equal(5, control<Slider>("music").value);
		Assert.Equal(2, control<Dropdown>("quality").value);
		Assert.Equal("1280 x 720", control<Dropdown>("resolution").captionText.text);
		Assert.False(control<Toggle>("fullscreen").isOn);
		Assert.Equal(3, control<Slider>("brightness").value, 3);
	}

	[Fact]
	public void resetSetsEveryControlBackThroughItsListener()
	{
		play("menu", "set:music=5", "set:language=1", "set:quality=2", "set:resolution=0", "set:fullscreen=false", "set:brightness=3", "set:controls=2", "click:reset");
		// In this order, the expected indices are language 0, quality 2, resolution 2 and controls
		// 0, each different from the value set before reset.
		Assert.Equal(new[] { 0, 0, 2, 0 }, new[] { "language", "quality", "resolution", "controls" }.Select(n => control<Dropdown>(n).value));
		Assert.Equal(8, control<Slider>("music").value);
		// The default slider value 8 reaches the audio parameter as 0.8, on the same tenths scale
		// as the effects volume.
		Assert.Equal(0.8f, AudioSettings.getAudioParam(AudioSettings.TAudio.musicVolume, 0), 3);
		Assert.True(Screen.fullScreen);
		Assert.Equal(1920, Screen.width);
		Assert.Equal(0.1f, VideoSettings.getBrightness(), 3);
		Assert.Equal("English", LocalizationManager.language);
		Assert.Equal(0, InputGame.opControler);
	}

	[Fact]
	public void everyTextFollowsTheChosenLanguage()
	{
		play("menu", "set:language=1");
		Assert.Equal("Idioma", control<Text>("language.label").text);
		Assert.Equal("Configurações", control<Text>("title").text);
		Assert.Equal("Aperte", control<TextMesh>("sign").text);
		// This text shows one letter per line, so the expected string joins the letters with
		// newlines.
		Assert.Equal("F\na\ns\ne\ns", control<TextMesh>("sign.event").text);
		Assert.Equal("Automático", control<Dropdown>("controls").options[0].text);
		Assert.Equal("Alta", control<Dropdown>("quality").captionText.text);
		// An unknown key is returned unchanged.
		Assert.Equal("no such key", LocalizationManager.getLocalizedValue("no such key"));
	}

	[Fact]
	public void withNoLanguageSavedTheMachinesOneIsUsedWhenItShips()
	{
		// No language is saved yet, so the UI culture decides the starting language.
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("pt-BR");
		play("intro");
		Assert.Equal("Aperte", control<Text>("title").text);
		play("menu");
		Assert.Equal("Portuguese", LocalizationManager.language);
		Assert.Equal("Idioma", control<Text>("language.label").text);

		// With the save cleared and a culture that has no translation, the language falls back to
		// English.
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
		set(typeof(GameMaster), "_saveSettings", null);
		Host.reset();
		play("menu");
		Assert.Equal("English", LocalizationManager.language);
	}
}
