using UnityEngine;
using Xunit;

/// <summary>The rules that play in the scene rests on.</summary>
public class RuleTests : SceneTest {

	[Theory]
	[InlineData (0, 1)]
	[InlineData (2, 2)]
	public void GameCompleteUnlocksOnlyFromTheNewestLevelBelowTheLast (int levelNo, int currentLevel) {
		// CurrentLevel rises only when the completed level is the newest unlocked one and not the
		// last. 0→1 stays 1, and 2 stays 2.
		Load (levelNo, currentLevel);
		Run ("click GamePlay GameComplete");
		Assert.Equal (currentLevel, PlayerPrefs.GetInt ("CurrentLevel"));
	}

	[Fact]
	public void SkipLevelStopsAtTheLastLevel () {
		Load (2, 2);
		Run ("click GamePlay SkipLevelCLick");
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
	}

	[Fact]
	public void NextMovesOnlyIntoAnUnlockedLevel () {
		Load (0, 0);
		Run ("click GamePlay NextCLick");
		// CurrentLevel 0 means level 1 is locked, so LevelNo stays 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelNo"));
	}

	[Fact]
	public void TimerShowsMinutesAndSecondsAndRunsOutPastZero () {
		Load (0);
		Run ("click GamePlay OkClick");
		Run ("set GamePlay timer 605.55");
		Run ("wait 0.1");
		// 605.55 − 0.1 = 605.45 s, which is 10 minutes and 5 seconds.
		Assert.Equal ("10:05", game.time.text);
		Run ("set GamePlay timer 0.05");
		Run ("wait 1");
		// The display does not go below 00:00. The times-up screen comes one frame after the timer
		// passes zero.
		Assert.Equal ("00:00", game.time.text);
		Assert.False (game.TimesUpScreen.activeSelf);
		Run ("wait 0.1");
		Assert.True (game.TimesUpScreen.activeSelf);
		Assert.False (game.Timer);
	}

	[Fact]
	public void ReduceObjectsCompletesOnceWithClampedCounts () {
		Load (0);
		Run ("click QuestionMark QuestionClick");
		Run ("click GamePlay ReduceObjects 0 0 0 0 0 0 0 5 3 0 0");
		Run ("click GamePlay ReduceObjects 0 0 0 0 0 0 0 1 0 0 0");
		Run ("wait 3.1");
		// The seven fences counted over both calls complete the quest only once, paying 400.
		Assert.Equal (400, PlayerPrefs.GetInt ("Coins"));
		// The row text is clamped to the target, while game.Fence keeps the raw total of 6.
		Assert.Equal ("2/2", GameObject.Find ("Fence").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.Equal (6, game.Fence);
	}

	[Fact]
	public void RateUsFromTheFourthLevelUnlessRated () {
		Load (0);
		// LevelNo 3 is the fourth level, the first one that asks for a rating.
		Run ("set GamePlay LevelNo 3");
		Run ("click GamePlay GameComplete");
		Assert.True (game.RateUS.activeSelf);
		Run ("click GamePlay LaterClick");
		Assert.False (game.RateUS.activeSelf);
		Run ("click GamePlay RateUsClick");
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/details?id=", log.ToString ());
		PlayerPrefs.SetInt ("RateUs", 1);
		Run ("click GamePlay GameComplete");
		Assert.False (game.RateUS.activeSelf);
	}

	[Fact]
	public void SoundOffLeavesTheVolumeAloneButTimesUpMutes () {
		// Sound=1 means sound off. Pause and resume then leave the volume as it is.
		Load (0, 0, "Sound", 1);
		AudioListener.volume = 0.5f;
		Run ("click GamePlay PauseClick");
		Run ("click GamePlay ResumeClick");
		Assert.Equal (0.5f, AudioListener.volume);
		Run ("click GamePlay TimesUp");
		Assert.Equal (0, AudioListener.volume);
		Run ("click GamePlay LevelResumeClick");
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void HitCountsOnlyWhenTheFlagMatchesTheColliderAndThePlayerEnters () {
		Load (1, 1);
		Run ("set Enemy1 kick true");
		Run ("enter Punch1");
		// A Respawn-tagged entry into the kick box does not count, and neither does the punch box
		// while only kick is set.
		Run ("enter Kick1 Respawn");
		Assert.Equal (100, game.Scale.localScale.x);
		Run ("enter Kick1");
		// A kick takes 13 from 100.
		Assert.Equal (87, game.Scale.localScale.x);
	}

	[Fact]
	public void AttackIsReleasedAfterAKillOnceControlComesBack () {
		Load (1, 1);
		Run ("set Enemy1 currentHealth 0");
		// After 4.1 s the kill shot is over, so attack follows EnableHit and DisableHit again.
		Run ("wait 4.1");
		Run ("click GamePlay EnableHit");
		Run ("click GamePlay DisableHit");
		Assert.False (game.SelectedCar.GetComponent<PlayerWeapon3rdPerson> ().Attack);
		Assert.False (game.Roar.isPlaying);
	}
}
