/*
 * Drives the example scene's car through Session and checks its visual parts: skidmarks and smoke
 * appear only while it slides, the wheel pivots and shadow follow the car, and tire wear tints the
 * smoke. Each test starts from Fresh.Reset and a new Session, with the skidmark holder and smoke
 * emitter looked up once by name.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The car's wheels, skidmarks and smoke (CarVisuals), the tires' smoke tint (TiresManager) and
/// the shadow (MeshShadow), on the first level's ground of the example's scene.
/// </summary>
public class CarVisualsTests
{
	readonly Session session;
	readonly Skidmarks marks;
	readonly ParticleEmitter smoke;

	public CarVisualsTests()
	{
		Fresh.Reset();
		session = new Session();
		marks = session.Scene.Find<Skidmarks>("Skidmarks");
		smoke = session.Scene.Find<ParticleEmitter>("SkidSmoke");
	}

	void Drive()
	{
		session.Tap("Play");
		session.Tap("PlayLevel");
	}

	[Fact]
	public void SlideOnTheGround_AddsChainedSkidmarksAndSmoke_StraightRollAddsNone()
	{
		Drive();
		session.Drive(0, 10);
		session.Wait(1);
		Assert.Empty(marks.marks);
		Assert.Equal(0, smoke.particleCount);
		CarVisuals visuals = CurrentCar.gameObject.GetComponent<CarVisuals>();
		// On a straight roll the front-left pivot sits at 0.35 lowered by wheelGroundedBias, to
		// three decimals.
		Assert.Equal(0.35f - visuals.wheelGroundedBias, visuals.PivotFL.position.y, 3);
		Assert.InRange(visuals.meshShadow.transform.position.z, CurrentCar.transform.position.z - 0.5f, CurrentCar.transform.position.z);
		// Only the driven car's shadow is active; the container's car at index 1 keeps its shadow
		// off.
		Assert.False(SingletonBehaviour<CarsContainer>.Instance.cars[1].car.GetComponent<CarVisuals>().meshShadow.gameObject.activeSelf);

		session.Drive(6, 8);
		session.Wait(1);
		Assert.True(marks.marks.Count > 10);
		Assert.Contains(marks.marks, m => m.lastIndex >= 0);
		Assert.True(smoke.particleCount > 0);
		Assert.True(session.Scene.Find("CompactBody").transform.localEulerAngles.z > 0);
	}

	[Theory]
	[InlineData(true, true)]
	[InlineData(false, false)]
	public void Slide_LeavesNoMarksOnAPhysicsMaterialOrWithLowGraphics(bool material, bool high)
	{
		// Each row pairs the two causes: a physics material with high graphics, then bare ground
		// with low graphics. Either cause alone must stop the marks and smoke.
		if (material)
			session.Scene.Find<BoxCollider>("Ground").sharedMaterial = new PhysicMaterial();
		PerformaceCheck.gfx_high = high;
		Drive();
		session.Drive(6, 8);
		session.Wait(1);
		Assert.Empty(marks.marks);
		Assert.Equal(0, smoke.particleCount);
	}

	[Fact]
	public void WornTires_TintTheSmokeTowardTheFlameColour_BuyingRestoresAndSaves()
	{
		TiresManager tires = SingletonBehaviour<TiresManager>.Instance;
		ParticleAnimator smoke = session.Scene.Find<ParticleAnimator>("SkidSmoke");
		tires.Use(1e6f);
		Assert.Equal(0, tires.tiresCondition);
		session.Frame();
		Color[] colours = smoke.colorAnimation;
		Assert.Equal(tires.flameSmokeColor, colours[0]);
		Assert.Equal(tires.flameSmokeColor, colours[1]);

		tires.Buy();
		tires.tiresCondition = 0.5f;
		// Load reads back the saved full condition over the 0.5 set in memory, which shows that
		// Buy saved it.
		tires.Load();
		Assert.Equal(1, tires.tiresCondition);
		session.Frame();
		colours = smoke.colorAnimation;
		Assert.Equal(tires.normalSmokeColor, colours[0]);
		Assert.Equal(tires.secondNormalSmokeColor, colours[1]);
	}
}
