/*
 * Plays rounds in the first level and checks spawning, aiming, scoring, breath holding and
 * pausing, plus the array and unit helpers. Humans lists the enabled Human components on active
 * objects. WaitFor polls in 0.1-second steps until a human of the wanted kind exists. Shoot
 * projects a world point through the main camera and clicks there, so a hit zone found by Zone can
 * be hit by name. The round tests start from Game.ToMenu and Game.StartRound, while the scoring
 * and helper tests call Stats and the utilities directly.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	public static Human[] Humans()
	{
		return Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Human>()).Where(h => h != null && h.enabled).ToArray();
	}

	public static Human WaitFor(bool civilian)
	{
		// Polling gives up after 300 steps, which is 30 seconds of game time; if no such human has
		// appeared, First then throws.
		for (int i = 0; i < 300 && !Humans().Any(h => h.isCivilian == civilian); i++)
			Game.Run("wait 0.1");
		return Humans().First(h => h.isCivilian == civilian);
	}

	/// <summary>Moves the mouse onto the point and fires.</summary>
	public static void Shoot(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		// InvariantCulture writes the coordinates with a dot as the decimal separator, whatever
		// the machine's locale.
		Game.Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", p.x, p.y), "left");
	}

	static Vector3 Zone(Human human, string name)
	{
		// Finds a direct child of the human by name, such as head or body, and returns its world
		// position.
		return human.transform.Cast<Transform>().First(t => t.name == name).position;
	}

	[Fact]
	public void TheRoundStartsAfterTheKeyWithCloudsHumansPauseMenuFireAndTimer()
	{
		Game.ToMenu();
		Game.StartRound();
		Assert.True(Game.Active("Iraq"));
		// Cloud positions are recorded before the one-second wait, so each cloud can be shown to
		// have moved.
		Transform[] clouds = Engine.Objects.Where(go => go.name == "cloud" && go.activeInHierarchy).Select(go => go.transform).ToArray();
		float[] xs = clouds.Select(c => c.position.x).ToArray();
		Game.Run("wait 1");
		Assert.Equal(4, clouds.Length);
		Assert.All(clouds, c => Assert.NotEqual(xs[System.Array.IndexOf(clouds, c)], c.position.x));
		Human human = Assert.Single(Humans());
		Assert.True(human.spawnPoint.havaEnemySpawned);
		// Each spawned human takes the x scale set on its spawn point.
		Assert.Equal(human.spawnPoint.scaleEnemy, human.transform.localScale.x);
		Assert.True(Game.Active("PauseMenu"));
		Assert.True(Game.Find<FireController>().enabled);
		Assert.False(Screen.showCursor);
		// One second into the round, the timer text shows 59.
		Assert.Contains("ﻥﺎﻣﺯ : 59", Host.Screen());
	}

	[Fact]
	public void HumansSpawnOnlyAtFreePoints()
	{
		Game.ToMenu();
		Game.StartRound();
		EnemyFactory factory = LevelManager.INSTANCE.enemyFactory;
		// Long lifetimes keep every human alive through the 20 seconds, so every spawn point ends
		// up holding exactly one human with its own distance type.
		factory.enemyPrefab.lifeTime = factory.civilianPrefab.lifeTime = 100;
		Game.Run("wait 20");
		Human[] humans = Humans();
		Assert.Equal(factory.spawnPoints.Length, humans.Length);
		Assert.Equal(humans.Length, humans.Select(h => h.spawnPoint).Distinct().Count());
		Assert.All(humans, h => Assert.Equal(h.spawnPoint.distanceType, h.distanceType));
		Assert.All(factory.spawnPoints, p => Assert.True(p.havaEnemySpawned));
	}

	[Fact]
	public void AimingSlidesTheScopeInAndShotsScoreByZoneAndDistance()
	{
		Game.ToMenu();
		Game.StartRound();
		Game.Run("right");
		Assert.Equal(AimState.AimingIn, SniperView.aimState);
		Assert.True(Game.Find<BlurEffect>().enabled);
		Game.Run("wait 1.2");
		Assert.Equal(AimState.Aimed, SniperView.aimState);
		Assert.Contains("texture (0, 0, 1280, 640) scope_shaher", Host.Screen());

		Human enemy = WaitFor(false);
		Shoot(Zone(enemy, "head"));
		// A head shot scores SCORE_HEAD times the integer value of the distance type, and the hit
		// frees the spawn point.
		int score = Stats.SCORE_HEAD * (int)enemy.distanceType;
		Assert.Equal(score, Stats.getScore());
		Assert.Equal(1, Stats.getNumEnemyShoted());
		Assert.False(enemy.spawnPoint.havaEnemySpawned);
		// This shot hits no one, so one hit out of two shots gives an accuracy of 0.5.
		Shoot(new Vector3(0, 4.9f));
		Assert.Equal(0.5, Stats.getAccuracy());

		Human civilian = WaitFor(true);
		Shoot(Zone(civilian, "body"));
		// Hitting a civilian adds SCORE_CIVILIAN to the score.
		Assert.Equal(score + Stats.SCORE_CIVILIAN, Stats.getScore());
		Assert.Equal(1, Stats.getNumCivilianShoted());

		Game.Run("right", "wait 1.2");
		Assert.Equal(AimState.NotAiming, SniperView.aimState);
		Assert.False(Game.Find<BlurEffect>().enabled);
	}

	[Fact]
	public void ScoresMultiplyByDistanceAndTheCivilianPenaltyNeedsAPositiveScore()
	{
		Stats.resetStats();
		Stats.RemoveScore();
		Assert.Equal(0, Stats.getScore());
		// The expected total is written as one term per hit, each term already multiplied by its
		// distance.
		Stats.AddScore(ColliderEnemyType.collider_feet, HumanDistanceType.Near);
		Stats.AddScore(ColliderEnemyType.collider_body, HumanDistanceType.Far);
		Stats.AddScore(ColliderEnemyType.collider_head, HumanDistanceType.Middle);
		Assert.Equal(50 + 300 + 400, Stats.getScore());
		Stats.resetStats();
		Stats.AddScore(ColliderEnemyType.collider_feet, HumanDistanceType.Near);
		// After the first hit the score is 50, which is positive, so the first removal applies and
		// brings it to -50; that is not positive, so the second removal changes nothing.
		Stats.RemoveScore();
		Stats.RemoveScore();
		Assert.Equal(-50, Stats.getScore());
		// Accuracy is 0 when no shot has been counted.
		Assert.Equal(0, Stats.getAccuracy());
	}

	[Fact]
	public void HoldingBreathStopsTheSwayUntilBreadTimeThenItRecharges()
	{
		Game.ToMenu();
		Game.StartRound();
		Game.Run("mouse 640 360", "right", "wait 1.2");
		Transform scope = Game.Find<SniperView>().transform;
		Vector3 before = scope.position;
		Game.Run("wait 0.5");
		// While aimed, the scope sways, so its position changes within half a second.
		Assert.NotEqual(before, scope.position);

		Game.Run("hold LeftShift", "wait 0.1");
		before = scope.position;
		Game.Run("wait 2");
		// Holding LeftShift freezes the scope, plays the heart sound and draws bread_full; after a
		// little over five seconds the breath runs out and charging begins.
		Assert.Equal(KeepBreadState.Keeping, KeepBread.state);
		Assert.Equal(before, scope.position);
		Assert.True(Game.Find<KeepBread>().heartAudioSource.isPlaying);
		Assert.Contains("bread_full", Host.Screen());
		Game.Run("wait 3.1");
		Assert.Equal(KeepBreadState.Charging, KeepBread.state);
		Assert.False(Game.Find<KeepBread>().heartAudioSource.isPlaying);
		Game.Run("wait 6.5");
		// After 6.5 more seconds with the key still held, the state is still Charging; one second
		// after release it is Ready.
		Assert.Equal(KeepBreadState.Charging, KeepBread.state);
		Game.Run("release LeftShift", "wait 1");
		Assert.Equal(KeepBreadState.Ready, KeepBread.state);
	}

	[Fact]
	public void EscapePausesAndResumesAndTheMenuButtonLeavesTheRound()
	{
		Game.ToMenu();
		Game.StartRound();
		Game.Run("key Escape", "wait 2");
		// Pausing sets timeScale to 0 and shows the cursor, and because time is frozen the timer
		// still reads 60 after two seconds.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor);
		Assert.Contains("ﻥﺎﻣﺯ : 60", Host.Screen());
		Game.Run("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Screen.showCursor);
		// Leaving the round through menu_btn puts the time scale back to 1.
		Game.Run("key Escape", "click menu_btn", "wait 1", "key Space", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Game.Active("MainPage"));
	}

	[Fact]
	public void ShuffleKeepsTheElementsAndLeavesThemInPlaceAsOftenAsNotAndCentimetersConvert()
	{
		int[] numbers = Enumerable.Range(0, 10).ToArray();
		// ShuffleArray reorders the array in place and keeps every element.
		UtilArray.ShuffleArray(numbers);
		Assert.Equal(Enumerable.Range(0, 10), numbers.OrderBy(n => n));
		int[] kept = new int[2];
		for (int i = 0; i < 50; i++) {
			int[] pair = { 0, 1 };
			UtilArray.ShuffleArray(pair);
			Object[] sprites = { new Sprite { name = "a" }, new Sprite { name = "b" } };
			UtilArray.ShuffleArray(sprites);
			kept[0] += pair[0] == 0 ? 1 : 0;
			kept[1] += sprites[0].name == "a" ? 1 : 0;
		}
		// Over 50 shuffles of two elements, both the int and the Object overloads must leave the
		// first element in place at least once and move it at least once.
		Assert.All(kept, k => Assert.InRange(k, 1, 49));
		// 2.54 cm is one inch, so 96 pixels matches 96 pixels per inch; 250 cm is 2.5 m.
		Assert.Equal(96, UtilMath.CentimeterToPixel(2.54));
		Assert.Equal(2.5f, UtilMath.CentimeterToMeter(250));
	}
}
