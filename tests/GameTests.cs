/*
 * Drives the game through xUnit facts by feeding text commands to Game.Do and reading the state
 * back through Game.manager and Application. The constructor runs Game.Setup before every fact, so
 * each starts from a fresh setup even though the engine stubs keep static state. Trace turns
 * marker names on the current figure into screen positions, so a fact writes a stroke as names
 * rather than coordinates. StartGame, ClosedFigure and AssertLost wrap steps that several facts
 * repeat.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example's levels and prefabs through its typed commands.
/// </summary>
public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each fact, so this setup runs once per fact.
	/// </summary>
	public GameTests () {
		Game.Setup ();
	}

	static InputMouseManager Manager {
		get { return Game.manager; }
	}

	// Presses Start and waits until the first figure is out.
	static void StartGame () {
		Game.Do ("start");
		Game.Do ("wait 1");
	}

	// Presses the button on the first marker named and holds it over the others in turn.
	static void Trace (params string[] names) {
		// Names are traced in the given order. A name that matches no child of the current figure
		// sends nothing.
		foreach (string name in names) {
			Transform figure = Manager.currentFigure.transform;
			for (int i = 0; i < figure.childCount; i++)
				if (figure.GetChild (i).gameObject.name == name) {
					Vector3 p = Game.OnScreen (figure.GetChild (i));
					// Any name equal to the first sends down rather than move, so a closing "1" in
					// "1","2","3","4","1" presses again.
					Game.Do ((name == names [0] ? "down " : "move ") + p.x + " " + p.y);
				}
		}
	}

	// The next figure is drawn at random: wins open figures, letting go in the pause, until the
	// closed one is out.
	static void ClosedFigure () {
		// The loop stops as soon as a closed figure is current, and gives up after 15 rounds. The
		// caller then traces whatever figure is out.
		for (int i = 0; i < 15 && !Manager.currentCircled; i++) {
			Trace ("1", "2", "3");
			Game.Do ("up");
			Game.Do ("wait 1");
		}
	}

	static void AssertLost () {
		// The timer text is read before the wait, so the last assert shows the timer stopped once
		// the game was lost.
		string timer = Manager.timer.text;
		Game.Do ("wait 1");
		Assert.True (Manager.LoseMenu.activeSelf);
		// The lose menu's score text must match the manager's score.
		Assert.Equal (Manager.score.ToString (), Manager.LoseMenu.GetComponent<WinMenuChanger> ().scoreText.text);
		Assert.Equal (timer, Manager.timer.text);
	}

	[Fact]
	public void StartLoadsLevelOneAndTheTimerRunsOnceTheFigureIsOut () {
		Game.Do ("start");
		Assert.Equal (1, Application.loadedLevel);
		// Just after the level loads, no figure is out yet, so no time has been taken off.
		Assert.Equal (2f, Manager.timeLeft);
		Game.Do ("wait 1");
		Assert.True (Manager.timeLeft < 2f);
		Assert.Equal (Manager.timeLeft.ToString (), Manager.timer.text);
	}

	[Fact]
	public void AFigureSpawnsWhereTheScreenCentreRayMeetsTheBackGround () {
		StartGame ();
		Vector3 centre = Game.OnScreen (Manager.currentFigure.transform);
		Assert.Equal (Screen.width / 2, centre.x);
		Assert.Equal (Screen.height / 2, centre.y);
	}

	[Fact]
	public void TracingTheOpenFigureWins () {
		StartGame ();
		// Skipping the middle marker scores nothing. The full trace that follows still scores.
		Trace ("1", "3");
		Assert.Equal (0, Manager.score);
		Trace ("1", "2", "3");
		Assert.Equal (1, Manager.score);
		Assert.Equal (3.8f, Manager.timeLeft, 4);
		Assert.NotNull (Manager.currentFigure.GetComponent<ImageToObjectChanger> ());
		Game.Do ("wait 1");
		Assert.Null (Manager.currentFigure.GetComponent<ImageToObjectChanger> ());
		// After the wait, the figure current at that time has exactly maxCount children.
		Assert.Equal (Manager.currentFigure.transform.childCount, Manager.maxCount);
	}

	[Fact]
	public void TracingTheOpenFigureBackWins () {
		StartGame ();
		Trace ("3", "2", "1");
		Assert.Equal (1, Manager.score);
	}

	[Fact]
	public void TracingTheClosedFigureRoundToItsFirstMarkerWins () {
		StartGame ();
		ClosedFigure ();
		int score = Manager.score;
		Trace ("1", "2", "3", "4", "1");
		Assert.Equal (score + 1, Manager.score);
		ClosedFigure ();
		score = Manager.score;
		Trace ("1", "4", "3", "2", "1");
		Assert.Equal (score + 1, Manager.score);
	}

	[Fact]
	public void ASkippedMarkerOrTheReleaseLoses () {
		StartGame ();
		ClosedFigure ();
		Trace ("1", "2", "4");
		AssertLost ();
		foreach (string[] names in new[] { new[] { "1", "2", "1" }, new[] { "1", "3", "4", "1" } }) {
			Game.Do ("again");
			Game.Do ("wait 1");
			ClosedFigure ();
			Trace (names);
			AssertLost ();
		}
		// At 100 frames a second, every other frame has no physics tick; the release comes on one.
		foreach (string fps in new[] { "50", "100" }) {
			Game.Do ("again");
			Game.Do ("fps " + fps);
			Game.Do ("wait 1");
			Trace ("1");
			Game.Do ("up");
			AssertLost ();
		}
	}

	[Fact]
	public void TheTimeRunningOutLoses () {
		StartGame ();
		Game.Do ("wait 1.5");
		Assert.False (Manager.LoseMenu.activeSelf);
		Game.Do ("wait 0.5");
		AssertLost ();
	}

	[Fact]
	public void SpaceFreezesAndSpaceAgainRunsOn () {
		StartGame ();
		Game.Do ("space");
		float timeLeft = Manager.timeLeft;
		Game.Do ("wait 1");
		Assert.Equal (timeLeft, Manager.timeLeft);
		Game.Do ("space");
		Game.Do ("wait 0.5");
		Assert.True (Manager.timeLeft < timeLeft);
	}

	[Fact]
	public void AgainReloadsLevelOneWithTheScoreAtZero () {
		StartGame ();
		Trace ("1", "2", "3");
		Game.Do ("wait 1");
		Game.Do ("up");
		Assert.True (Manager.LoseMenu.activeSelf);
		Game.Do ("again");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (0, Manager.score);
		Assert.False (Manager.LoseMenu.activeSelf);
	}

	[Fact]
	public void TheTrailHoldsTenPointsAtMostWhileTheButtonIsHeld () {
		StartGame ();
		Game.Do ("down 700 500");
		Assert.Equal (1, Game.trail.positionCount);
		Game.Do ("wait 0.5");
		// After half a second held, the trail has reached its cap of ten points.
		Assert.Equal (10, Game.trail.positionCount);
		Game.Do ("up");
		// Letting go empties the trail.
		Assert.Equal (0, Game.trail.positionCount);
	}
}
