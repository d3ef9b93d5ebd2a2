/*
 * Checks game rules that need no running level: keeping level results in prefs, sampling and
 * tidying a Bezier road, and picking strings and fonts by system language. Each test calls the
 * classes directly and asserts on their results.
 */
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	[Fact]
	public void PassKeepsOnlyAFirstOrFasterRunAndPassedLevelOnlyGrows()
	{
		// Prefs read from the test's own empty folder, so every value starts at its default.
		PlayerPrefs.folder = folder;
		Assert.Equal(-1, UserPrefs.PassedLevel);
		Assert.False(UserPrefs.Buttons);
		Assert.True(UserPrefs.Effects && UserPrefs.Music);
		LevelInfo level = LevelInfo.Levels[2];
		level.Pass(50, 40);
		// A slower run is not kept even with more points; the faster run at 45 s replaces the
		// record even with fewer points.
		level.Pass(60, 90);
		Assert.Equal(50, level.Time);
		Assert.Equal(40, level.Points);
		level.Pass(45, 30);
		Assert.Equal(45, level.Time);
		Assert.Equal(30, level.Points);
		LevelInfo.Levels[1].Pass(10, 10);
		// Passing level 1 after level 2 leaves the passed level at 2, since it only grows.
		Assert.Equal(2, UserPrefs.PassedLevel);
	}

	[Fact]
	public void BezierSamplesEachSegmentAndCleanKeepsTheLastPoint()
	{
		Bezier bezier = new GameObject("Road").AddComponent<Bezier>();
		// Seven points along z at 10 apart make two segments, 0 to 30 and 30 to 60, and z = 30 is
		// sampled as the end of one and the start of the next.
		bezier.points = new Vector3[7];
		for (int i = 0; i < 7; i++) bezier.points[i] = new Vector3(0, 0, 10 * i);
		Vector3[] sampled = bezier.GetPoints(4);
		Assert.Equal(0, sampled[0].z);
		Assert.Equal(60, sampled[sampled.Length - 1].z, 3);
		Assert.Equal(2, System.Array.FindAll(sampled, p => Mathf.Abs(p.z - 30) < 1e-3f).Length);
		for (int i = 1; i < sampled.Length; i++) Assert.InRange(sampled[i].z - sampled[i - 1].z, 0, 6.01f);

		bezier.points = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 0, 2), new Vector3(0, 0, 40) };
		// The test expects the last point kept at 40 and the first inner one moved to a third of
		// the way, 40 / 3 ≈ 13.333.
		bezier.Clean();
		Assert.Equal(40, bezier.points[3].z, 3);
		Assert.Equal(40 / 3f, bezier.points[1].z, 3);
	}

	[Fact]
	public void StringsFallBackToTheKey()
	{
		Application.systemLanguage = SystemLanguage.Korean;
		Assert.Equal("레벨", Strings.Get("Level"));
		// A key with no Korean entry is returned as it is, and German falls back to the key text.
		Assert.Equal("Restart!", Strings.Get("Restart!"));
		Application.systemLanguage = SystemLanguage.German;
		Assert.Equal("Level", Strings.Get("Level"));
		Font font = Strings.GetFont();
		Application.systemLanguage = SystemLanguage.Korean;
		Assert.NotEqual(font, Strings.GetFont());
	}
}
