/*
 * Plays whole rounds to the stats page and checks best scores, totals, stars and the online rank.
 * FinishRound raises the current score with feet hits at Near distance and records a valid shot
 * for each, then waits past the round timer. PlayRound adds the round start, and BackToMenu leaves
 * the stats page through the loading screen. The online test starts a local HttpListener server,
 * passes its url to Game.ToMenu so that WebServiceManager talks to it, and stops it in finally.
 */
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class StatsTests
{
	static string Id {
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	/// <summary>The round under way scores the given points and is played to the stats page.</summary>
	static void FinishRound(int score)
	{
		// The score rises in whole hits, so it can overshoot a target that is not a multiple of
		// one hit's value.
		for (; Stats.getScore() < score; Stats.AddScore(ColliderEnemyType.collider_feet, HumanDistanceType.Near))
			Stats.AddValidShoted();
		// A 61-second wait outlasts the round timer, which ends the round in the Stats scene.
		Game.Run("wait 61");
	}

	/// <summary>From the main page, a round in Iraq that scores the given points, to the stats page.</summary>
	static void PlayRound(int score)
	{
		Game.StartRound();
		FinishRound(score);
	}

	static void BackToMenu()
	{
		Game.Run("click menu_btn_n", "wait 1", "key Space", "wait 0.1");
	}

	[Fact]
	public void TheRoundEndsInTheStatsPageWhichKeepsTheBestAndItsButtonsLoadWhatTheySay()
	{
		Game.ToMenu();
		Game.AddPlayer("Ali");
		PlayRound(6000);
		Assert.Equal("Stats", Application.loadedLevelName);
		string screen = Host.Screen();
		Assert.Contains("ﻪﻠﺣﺮﻣ ﺯﺎﯿﺘﻣﺍ : 6000", screen);
		Assert.Contains("ﻪﻠﺣﺮﻣ ﻦﯾﺍ ﺩﺭﻮﮐﺭ : 6000", screen);
		Assert.Contains("ﻞﮐ ﺯﺎﯿﺘﻣﺍ : 6000", screen);
		Assert.Contains("ﻦﯾﻼﻧﺁ ﻪﺒﺗﺭ : ﺺﺨﺸﻣﺎﻧ", screen);
		Assert.DoesNotContain("ﯼﺪﻌﺑ ﻪﻠﺣﺮﻣ ﺏﺎﺼﻧ ﺪﺣ", screen);
		Game.Run("click nextLevel_btn_n", "wait 1", "key Space", "wait 0.1");
		Assert.True(Game.Active("Syria"));

		FinishRound(100);
		// A weaker Syria round leaves Iraq's best unchanged; the stats page then hides the
		// next-level button and shows a line carrying the 10000 requirement.
		Assert.Equal(6000, HighScoreManager.INSTANCE.GetScoreByLevel("Iraq"));
		Assert.Contains("ﯼﺪﻌﺑ ﻪﻠﺣﺮﻣ ﺏﺎﺼﻧ ﺪﺣ : 10000", Host.Screen());
		Assert.DoesNotContain("nextLevel_btn_n", Host.Screen());
		Game.Run("click replay_btn_n", "wait 1", "key Space", "wait 0.1");
		Assert.True(Game.Active("Syria"));
	}

	[Fact]
	public void OnlyAHigherScoreReplacesTheBest()
	{
		Game.ToMenu();
		Game.AddPlayer("Ali");
		HighScoreManager scores = HighScoreManager.INSTANCE;
		scores.SaveNewScore(500, "Iraq");
		// Lower or equal scores leave the best at 500, and the total sums the best of each level:
		// 500 + 700.
		scores.SaveNewScore(400, "Iraq");
		scores.SaveNewScore(500, "Iraq");
		Assert.Equal(500, scores.GetScoreByLevel("Iraq"));
		scores.SaveNewScore(700, "Syria");
		Assert.Equal(1200, scores.GetSumLevelsScore());
		Assert.Equal(0, PlayerPrefs.GetInt("user1Qazascore", -1));
	}

	[Theory]
	[InlineData(10, 9, 6, 4, 0, 3)]
	[InlineData(10, 9, 6, 4, 1, 2)]
	[InlineData(10, 8, 4, 6, 2, 2)]
	[InlineData(10, 8, 3, 7, 0, 1)]
	[InlineData(10, 5, 2, 8, 5, 1)]
	[InlineData(10, 4, 9, 1, 0, 0)]
	[InlineData(0, 0, 0, 0, 0, 0)]
	public void StarsFollowTheTiersOfCiviliansAccuracyAndKills(int shots, int valid, int died, int lived, int civilians, int stars)
	{
		Game.ToMenu();
		PlayRound(0);
		// The counters are reset after the round ends and then filled with the row's counts; stars
		// are counted as drawing calls ending in star_on. The first two rows differ only by one
		// civilian, which drops three stars to two, and all zeros gives none.
		Stats.resetStats();
		for (int i = 0; i < shots; i++)
			Stats.AddShoted();
		for (int i = 0; i < valid; i++)
			Stats.AddValidShoted();
		for (int i = 0; i < died; i++)
			Stats.AddEnemyDied();
		for (int i = 0; i < lived; i++)
			Stats.AddEnemyLived();
		for (int i = 0; i < civilians; i++)
			Stats.AddCivilShoted();
		Game.Run("wait 0.1");
		Assert.Equal(stars, GUI.shown.Count(call => call.EndsWith("star_on")));
	}

	[Fact]
	public void OnlineProfilesTotalsAndRanksGoThroughTheServer()
	{
		string url = Game.FreeUrl();
		HttpListener server = GameServer.Start(url);
		try {
			Game.ToMenu(url);
			Game.AddPlayer("Bob");
			Game.AddPlayer("Ali");
			WebServiceManager service = WebServiceManager.INSTANCE;
			Assert.Equal("1", service.GetMyRank("Bob", Id));
			Game.Run("click profile_btn", "click Bob", "click delete_btn", "click back_btn");
			// Deleting a profile also removes it from the server, so its rank becomes null.
			Assert.Null(service.GetMyRank("Bob", Id));

			service.AddUser("Reza", "other device", 6500);
			// Reza's 6500 from another device beats Ali's 6000, so Ali ranks 2.
			PlayRound(6000);
			Assert.Contains("ﻦﯾﻼﻧﺁ ﻪﺒﺗﺭ : 2", Host.Screen());
			// The server's totals are set apart from the game's, so only an upload can change Ali's rank.
			service.UpdateScore("Ali", Id, 1);
			service.UpdateScore("Reza", "other device", 3000);
			BackToMenu();
			// 5000 does not beat Ali's Iraq best and leaves him behind Reza's 3000, while 6200
			// does beat it and moves Ali to rank 1.
			PlayRound(5000);
			Assert.Contains("ﻦﯾﻼﻧﺁ ﻪﺒﺗﺭ : 2", Host.Screen());
			BackToMenu();
			PlayRound(6200);
			Assert.Contains("ﻦﯾﻼﻧﺁ ﻪﺒﺗﺭ : 1", Host.Screen());

			// With profiles but none selected, a round saves nothing and shows no rank.
			BackToMenu();
			ProfileManager.INSTANCE.SetSelectedPlayer(null);
			PlayRound(7000);
			Assert.Contains("ﻞﮐ ﺯﺎﯿﺘﻣﺍ : 0", Host.Screen());
			Assert.Contains("ﻦﯾﻼﻧﺁ ﻪﺒﺗﺭ : ﺺﺨﺸﻣﺎﻧ", Host.Screen());
			Assert.Empty(Engine.errors);
		} finally {
			server.Stop();
		}
	}
}
