using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GravityTests {
	[Fact]
	public void NormalGravityReturnsWhenTheLastChangeEnds() {
		var grav = new GameObject("gravity").AddComponent<gravController>();
		Physics.gravity = Vector3.zero;
		grav.ChangeGrav();
		grav.ChangeGrav();
		grav.UnchangeGrav();
		Assert.Equal(0, Physics.gravity.y);
		grav.UnchangeGrav();
		Assert.Equal(-17.47f, Physics.gravity.y);
		// An extra end leaves the count at zero, so two new changes still need two ends.
		grav.UnchangeGrav();
		grav.ChangeGrav();
		grav.ChangeGrav();
		Physics.gravity = Vector3.zero;
		grav.UnchangeGrav();
		Assert.Equal(0, Physics.gravity.y);
	}
}
