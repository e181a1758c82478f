using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class StatsTests
{
	static string Id {
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	/// <summary>A round in Iraq for a new player Ali that scores the given points, played to the stats page.</summary>
	static void PlayRound(int score, string serviceUrl = null)
	{
		if (serviceUrl != null || ProfileManager.INSTANCE.GetSelectedPlayer() == null) {
			Game.ToMenu(serviceUrl);
			Game.AddPlayer("Ali");
		} else {
			Game.Run("click menu_btn_n", "wait 1", "key Space", "wait 0.1");
		}
		Game.StartRound();
		for (; Stats.getScore() < score; Stats.AddScore(ColliderEnemyType.collider_feet, HumanDistanceType.Near))
			Stats.AddValidShoted();
		Game.Run("wait 61");
	}

	[Fact]
	public void TheRoundEndsInTheStatsPageWhichKeepsTheBestAndItsButtonsLoadWhatTheySay()
	{
		Game.Start();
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

		PlayRound(100);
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
		Game.Start();
		PlayRound(0);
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
			Game.Run("click profile_btn", "click Bob", "click delete_btn");
			Assert.Null(service.GetMyRank("Bob", Id));

			service.AddUser("Reza", "other device", 6500);
			PlayRound(6000, url);
			Assert.Contains("ﻦﯾﻼﻧﺁ ﻪﺒﺗﺭ : 2", Host.Screen());
			service.UpdateScore("Ali", Id, 1);
			PlayRound(5000, url);
			Assert.Equal("2", service.GetMyRank("Ali", Id));
			service.UpdateScore("Reza", "other device", 6100);
			Game.Run("click menu_btn_n", "wait 1", "key Space", "wait 0.1");
			PlayRound(6200, url);
			Assert.Contains("ﻦﯾﻼﻧﺁ ﻪﺒﺗﺭ : 1", Host.Screen());
		} finally {
			server.Stop();
		}
	}
}
