/*
 * Each test builds a new Host, feeds it lines as standard input would, and checks colours, tags
 * and the loaded level. The Host constructor reloads level 0, which clears the static objects,
 * coroutines and load flag that Application and MonoBehaviour keep, so one test's frames do not
 * carry into the next.
 */
using UnityEngine;
using Xunit;

//Each test drives the host's line method, as standard input would
public class GameTests {

	static Color ColorOf (GameObject obj) {
		return obj.GetComponent<SpriteRenderer>().color;
	}

	[Fact]
	public void AbsorbingAddsCapsAndTagsOnce () {
		Host host = new Host(1);
		host.Frame("A Absorbable 640064");
		host.Frame("A");
		host.Frame("B Absorbable C86400");
		// A is 640064 (100, 0, 100) and B is C86400 (200, 100, 0), so the expected colour is the
		// larger value of each channel, (200, 100, 100) of 255. The second argument prints the
		// actual colour if the test fails.
		Assert.True(ColorOf(host.ball) == new Color(0.784f, 100 / 255f, 100 / 255f, 1), ColorOf(host.ball).ToString());
		Assert.Equal("Absorbed", host.objects["A"].tag);
		Assert.NotEqual(1f, host.ball.GetComponent<AudioSource>().pitch); //The varied pitch stays
	}

	[Fact]
	public void DoorOpensOnlyForItsColourInItsChannels () {
		Host host = new Host(1);
		host.Frame("O Absorbable C86400");
		// After O the ball is (200, 100, 0). R's red 200 matches the ball's red, but G's green 200
		// does not match the ball's green 100.
		host.Frame("R Door C80000");
		host.Frame("G Door 00C800");
		Assert.True(host.objects["R"].GetComponent<Collider2D>().isTrigger);
		Assert.False(host.objects["G"].GetComponent<Collider2D>().isTrigger);
	}

	[Fact]
	public void WaterTakesHalfTheColourAndABlackBallLeavesItsTint () {
		Host host = new Host(1);
		host.Frame("O Absorbable C86400");
		host.Frame("W Water 0000C8");
		Assert.True(ColorOf(host.ball) == Color.black);
		host.Frame("W");
		// Expected is half of O's colour (200, 100, 0, 1).
		Assert.True(ColorOf(host.objects["W"]) == new Color(100 / 255f, 50 / 255f, 0, 0.5f), ColorOf(host.objects["W"]).ToString());
	}

	[Fact]
	public void BlackBallFreesAbsorbedObjectsAndTrailFollowsTheBall () {
		Host host = new Host(1);
		host.Frame("O Absorbable C86400");
		// The trail is checked right after the first absorb.
		Assert.True(host.ball.GetComponent<TrailRenderer>().material.color == ColorOf(host.ball));
		host.Frame("W Water 0000C8");
		Assert.Equal("Absorbable", host.objects["O"].tag);
		Assert.True(host.ball.GetComponent<TrailRenderer>().material.color == Color.black);
	}

	[Fact]
	public void EscapeLoadsLevelZero () {
		Host host = new Host(2);
		host.Frame("S Star FFFF00");
		host.Frame("Escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(host.objects);
	}

	[Fact]
	public void StarLoadsTheNextLevelAndTheLastOneLevelZero () {
		Host host = new Host(2);
		host.Frame("S Star FFFF00");
		// With two levels, the level change waits one more frame of half a second.
		host.Frame("");
		Assert.Equal(0, Application.loadedLevel); //The game goes on meanwhile
		host.Frame("");
		Assert.Equal(1, Application.loadedLevel);
		host.Frame("S Star FFFF00");
		host.Frame("");
		host.Frame("");
		// Reaching the Star in the last level, index 1, wraps around to level 0.
		Assert.Equal(0, Application.loadedLevel);
	}
}
