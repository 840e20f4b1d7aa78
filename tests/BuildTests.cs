/*
 * Checks that a puck touching the door sets both score texts to 1000 on the first contact, and
 * that a second contact leaves the score at 1000, starting from a reset engine.
 */
using UnityEngine;
using Xunit;

// The tests share the one static engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuildTests
{
	[Fact]
	public void PuckBreaksDoorOnceForThousandPoints()
	{
		Engine.Reset();
		var score = Scene.Text("score", "0");
		var scoreF = Scene.Text("scoreF", "0");
		var door = new GameObject("door");
		door.AddComponent<BoxCollider>();
		door.AddComponent<doorScript>();
		var puck = Scene.Puck(new Vector3(0, 0, -1));
		Engine.Step();

		Engine.Contact(puck, door);
		Assert.Equal("1000", score.text);
		Assert.Equal("1000", scoreF.text);

		Engine.Contact(puck, door);
		Assert.Equal("1000", score.text);
	}
}
