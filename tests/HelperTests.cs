/*
 * Tests of the helpers: CSV parsing from a resource, a Bezier curve sampled by arc length, and the
 * Timer component driven by scene frames. Test parallelization is turned off for the assembly,
 * because the tests share SceneHost's scene and other static state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelperTests {
	[Fact]
	public void CsvReaderSplitsRowsByCommasAndCellsByTabs() {
		// A resource that cannot be found leaves data null, not an empty list.
		List<List<string>> rows = new CSVReader("rows").data;
		Assert.Equal(new[] { "a", "b" }, rows[0]);
		Assert.Equal(new[] { "c", "e" }, rows[1]);
		Assert.Equal(new[] { "f" }, rows[2]);
		Assert.Null(new CSVReader("no such resource").data);
	}

	[Fact]
	public void BezierOnALineMovesAtEvenSpeed() {
		// The control points crowd toward the end of the line, yet point(0.25) still comes out at
		// a quarter of the length, so points are spaced by distance along the curve.
		LTBezier line = new LTBezier(Vector3.zero, new Vector3(8, 0, 0), new Vector3(9, 0, 0), new Vector3(10, 0, 0), 0.01f);
		Assert.Equal(10, line.length, 2);
		Assert.Equal(2.5f, line.point(0.25f).x, 1);
		Assert.Equal(5, line.point(0.5f).x, 1);
		Assert.Equal(10, line.point(1).x, 2);
		Assert.Equal(0, line.point(0.5f).y, 3);
	}

	[Fact]
	public void TimerFiresCountTimesAndPauseGivesTheTickBack() {
		SceneHost.NewScene();
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		SceneHost.Load();
		int fired = 0;
		timer.timerHendler = t => fired++;
		// The timer fires 3 times, once every 100 ms, so two 0.05-second frames give the first
		// tick.
		timer.newTimer(3, 100);
		timer.start();
		SceneHost.Frame(0.05f);
		Assert.Equal(0, fired);
		SceneHost.Frame(0.05f);
		Assert.Equal(1, fired);
		// Pausing stops the timer from firing, and starting again resumes the count where it was,
		// so the remaining two ticks give 3 in total.
		timer.pause();
		for (int i = 0; i < 4; i++) SceneHost.Frame(0.05f);
		Assert.Equal(1, fired);
		timer.start();
		for (int i = 0; i < 20; i++) SceneHost.Frame(0.05f);
		Assert.Equal(3, fired);

		// Stopped or paused with no tick pending, the timer starts afresh.
		timer.stop();
		timer.start();
		for (int i = 0; i < 20; i++) SceneHost.Frame(0.05f);
		Assert.Equal(6, fired);
		timer.pause();
		// A new timer set while paused replaces the pending one, and it fires only once.
		timer.newTimer(1, 100);
		timer.start();
		for (int i = 0; i < 4; i++) SceneHost.Frame(0.05f);
		Assert.Equal(7, fired);
	}
}
