/*
 * Checks small scene components: entrance animations, bonus visibility, audio filter output, HUD
 * alignment, dummy sorting and baking, transform copy tools and UV tile swapping. Unlike the other
 * suites, the Session is not made in the constructor. Start builds it only for tests that need the
 * scene, so the edit-mode tests work on bare GameObjects. Make copies Unity's load order: it adds
 * the component while the object is inactive, sets the fields, then activates it. Frames steps the
 * Engine directly without a Session, and Near compares vectors by distance within a tolerance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The scene's small behaviours (entrances, visibility rules, HUD placement, UV tiles) through the
/// example's scene, and the editor tools in an edit-mode run (Application.isPlaying false).
/// </summary>
public class SceneBehavioursTests
{
	/// <summary>
	/// Stays null in tests that never call Start.
	/// </summary>
	Session session;

	public SceneBehavioursTests()
	{
		Fresh.Reset();
	}

	void Start()
	{
		session = new Session();
	}

	/// <summary>Made as Unity loads it: inactive while the fields are set, then activated.</summary>
	static T Make<T>(string name, Action<T> inspector) where T : Component
	{
		GameObject go = new GameObject(name);
		// Inactive first, so the component's activation callbacks wait until the inspector
		// delegate has set its fields.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		inspector(c);
		go.SetActive(true);
		return c;
	}

	static void Frames(int n)
	{
		// Uses the Session's fixed frame time, so edit-mode frames advance by the same step as
		// played ones.
		for (int i = 0; i < n; i++) Engine.Frame(Session.FrameTime);
	}

	static void Near(Vector3 expected, Vector3 actual, float within = 1e-3f)
	{
		Assert.True((expected - actual).magnitude < within, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void Entrances_SlideInFromTheirOffsetsToTheirGoals_ChainedAfterThePrevious()
	{
		Start();
		Transform stripe = session.Scene.Find("MenuStripe").transform, logo = session.Scene.Find("MenuLogo").transform;
		Vector3 stripeGoal = stripe.localPosition, logoGoal = logo.localPosition;
		session.Tap("StoreButton");
		session.Tap("StoreBack");
		// Right after the return, the stripe sits 2 to 3 units right of its goal and the logo more
		// than 0.5 below its goal, which is the start of their slide.
		Assert.InRange(stripe.localPosition.x - stripeGoal.x, 2f, 3f);
		Assert.True(logo.localPosition.y < logoGoal.y - 0.5f);
		session.Wait(1);
		Near(stripeGoal, stripe.localPosition);
		Near(logoGoal, logo.localPosition);

		TransformOnEnable first = Make<TransformOnEnable>("First", t => t.offset = new Vector3(10, 0, 0));
		// second chains on first through previous. On the first frame second still sits at its
		// start, minus its offset (0,-10,0), while first has already left -10.
		TransformOnEnable second = Make<TransformOnEnable>("Second", t => { t.offset = new Vector3(0, 10, 0); t.previous = first; });
		session.Frame();
		Assert.True(first.transform.localPosition.x > -10);
		Near(new Vector3(0, -10, 0), second.transform.localPosition);
		session.Wait(1);
		Assert.True(first.finishedAnimation && second.finishedAnimation);
		Near(Vector3.zero, second.transform.localPosition);

		// An element that keeps its own place as the goal finishes by its travel, not by its distance from the origin.
		TransformOnEnable far = Make<TransformOnEnable>("Far", t => { t.zeroOnAwake = false; t.transform.localPosition = new Vector3(100, 0, 0); t.offset = new Vector3(10, 0, 0); });
		session.Frame();
		// Far's goal is its own place (100,0,0), so it starts at (90,0,0), ten units of travel
		// away. Its large distance from the origin does not keep it unfinished after a second.
		Assert.False(far.finishedAnimation);
		session.Wait(1);
		Assert.True(far.finishedAnimation);
	}

	[Theory]
	[InlineData(3, false)]
	[InlineData(4, true)]
	public void BonusObjects_ShowForMoreThanFourSessions_OrOnceTheUserPays(int storedSessions, bool bonus)
	{
		// The new Session counts one more run, so a stored 3 becomes 4 (no bonus) and a stored 4
		// becomes 5, which is past the threshold.
		PlayerPrefs.SetInt("nof_sessions", storedSessions);
		Start();
		session.Tap("StoreButton");
		GameObject badge = session.Scene.Find("BonusBadge"), note = session.Scene.Find("NoBonusNote");
		Assert.Equal(bonus, badge.activeInHierarchy);
		Assert.Equal(!bonus, note.activeInHierarchy);

		// Setting the flag updates the badge and note at once, with no frame in between.
		GameSettings.IS_PAID_USER = true;
		Assert.True(badge.activeInHierarchy);
		Assert.False(note.activeSelf);

		// Re-applied through the action, the store's instance stays on it once; leaving the store takes it off.
		Assert.Single(ShowBonus.UpdateBonusObjects.GetInvocationList());
		session.Tap("StoreBack");
		Assert.Null(ShowBonus.UpdateBonusObjects);
	}

	[Fact]
	public void MenuMusic_WritesEachSampleFrameOnceOnEveryChannel()
	{
		Start();
		Sinus music = session.Scene.Find<Sinus>("MenuMusic");
		// The mono call runs on an Instantiate copy, so both calls start from the same state and
		// one does not continue the other's output.
		Sinus copy = (Sinus)UnityEngine.Object.Instantiate(music);
		float[] mono = new float[64], stereo = new float[128];
		// OnAudioFilterRead is non-public, so it is reached by reflection with the buffer and the
		// channel count.
		MethodInfo audio = typeof(Sinus).GetMethod("OnAudioFilterRead", BindingFlags.Instance | BindingFlags.NonPublic);
		audio.Invoke(copy, new object[] { mono, 1 });
		audio.Invoke(music, new object[] { stereo, 2 });
		// Stereo frame i holds samples 2i and 2i+1, and both must equal mono sample i.
		for (int i = 0; i < mono.Length; i++)
		{
			Assert.Equal(mono[i], stereo[2 * i]);
			Assert.Equal(mono[i], stereo[2 * i + 1]);
		}
	}

	[Fact]
	public void HudElements_PinToTheirObject_OrAlignToAViewportCorner()
	{
		Start();
		session.Tap("Play");
		session.Tap("PlayLevel");
		// Once the level starts, the HUD corner element pinned to the drift sign shares its world
		// position.
		Near(session.Scene.Find("DriftSign").transform.position, session.Scene.Find("HudCorner").transform.position);

		Camera camera = session.Scene.Camera;
		HudElementController corner = Make<HudElementController>("TopRightCorner", h =>
		{
			h.parentCamera = camera;
			h.IsScreenAligned = true;
			h.AlignPosition = HudElementController.BorderPart.RightTop;
			h.ScreenPositionOffset = new Vector3(-0.1f, -0.1f, 0);
			h.ZdistanceOffset = 1;
		});
		corner.UpdateElement();
		// RightTop with the offset (-0.1,-0.1) puts the element at 90% of the screen width and
		// height. Its depth is the near clip plane plus ZdistanceOffset 1.
		Near(new Vector3(0.9f * Screen.width, 0.9f * Screen.height, camera.nearClipPlane + 1), camera.WorldToScreenPoint(corner.transform.position), 0.1f);
	}

	[Fact]
	public void Dummies_SnapToTheGround_SortIntoANearestNeighbourLoop_Bake_AndWrapInPlay()
	{
		// Edit mode, so the dummies' editor tools run during frames.
		Application.isPlaying = false;
		BoxCollider ground = new GameObject("Ground").AddComponent<BoxCollider>();
		// The box's top face is at y = -1, and the dummies are expected to settle at -0.8.
		ground.center = new Vector3(0, -1.5f, 0);
		ground.size = new Vector3(100, 1, 100);
		List<SceneDummy> placed = new List<SceneDummy>();
		foreach (float x in new[] { 10f, 1f, 0f, 5f })
			placed.Add(Make<SceneDummy>("Dummy" + x, d => d.transform.position = new Vector3(x, 5, 0)));
		DummiesForSpoots dummies = Make<DummiesForSpoots>("Dummies", d =>
		{
			d.unsortedListOfDummies = new List<SceneDummy>(placed);
			d.sortedListOfDummies = new List<SceneDummy>();
			d.sort = true;
		});

		dummies.Sort();
		// Sorting starts from Dummy10, the first unsorted item, and each next dummy is the nearest
		// one left: 5 (distance 5), then 1 (distance 4), then 0. The unsorted list ends empty.
		Assert.Equal(new[] { "Dummy10", "Dummy5", "Dummy1", "Dummy0" }, dummies.sortedListOfDummies.ConvertAll(d => d.name));
		Assert.Empty(dummies.unsortedListOfDummies);
		// Each dummy faces the next one in the loop. Dummy10 faces -x toward Dummy5, and the last,
		// Dummy0, faces +x back toward Dummy10.
		Near(-Vector3.right, placed[0].transform.forward);
		Near(Vector3.right, placed[2].transform.forward);

		Frames(2);
		foreach (SceneDummy d in placed)
		{
			Assert.Equal(-0.8f, d.up, 3);
			Assert.Equal(-0.8f, d.transform.position.y, 3);
		}
		dummies.GeneratePositionList = true;
		Frames(1);
		// Baking stores positions, ups and rotations in sorted order, so rotation 3 (Dummy0)
		// points +x.
		Assert.Equal(dummies.sortedListOfDummies.ConvertAll(d => d.position), dummies.positions);
		Assert.Equal(4, dummies.ups.Count);
		Near(Vector3.right, dummies.rotations[3] * Vector3.forward);

		Application.isPlaying = true;
		dummies.GeneratePositionList = false;
		string[] handed = new string[5];
		// GetDummy hands the dummies out in sorted order and wraps to the start after the fourth.
		for (int i = 0; i < handed.Length; i++) handed[i] = dummies.GetDummy().name;
		Assert.Equal(new[] { "Dummy10", "Dummy5", "Dummy1", "Dummy0", "Dummy10" }, handed);
		dummies.Reset();
		Transform spoot = new GameObject("Spoot").transform;
		dummies.SetTransform(spoot);
		Near(placed[3].position, spoot.position);
	}

	[Fact]
	public void TransformZero_CopiesAndPastesInEditMode_KeepsOneToggle_AndAppliesItsPoseInPlay()
	{
		Application.isPlaying = false;
		TransformZero from = Make<TransformZero>("From", t =>
		{
			t.transform.localPosition = new Vector3(1, 2, 3);
			t.transform.localRotation = Quaternion.Euler(0, 90, 0);
			t.transform.localScale = new Vector3(2, 2, 2);
		});
		TransformZero to = Make<TransformZero>("To", t => { t.scale = true; t.transformZero = false; });
		// Activation in edit mode leaves from's pose where the inspector delegate put it.
		Near(new Vector3(1, 2, 3), from.transform.localPosition);

		// The toggles act as buttons: set one, run a frame, then clear it. to receives from's pose
		// although neither references the other, so the copied pose is held between the two
		// components.
		from.CopyInEditMode = true;
		Frames(1);
		from.CopyInEditMode = false;
		to.PasteInEditMode = true;
		Frames(1);
		to.PasteInEditMode = false;
		Near(new Vector3(1, 2, 3), to.transform.localPosition);
		Near(Vector3.right, to.transform.forward);
		Near(new Vector3(2, 2, 2), to.transform.localScale);

		to.GetInEditMode = true;
		Frames(1);
		// GetInEditMode reads the transform's pose into to's stored localPosition field.
		Near(new Vector3(1, 2, 3), to.localPosition);
		to.localPosition = new Vector3(7, 0, 0);
		to.SetInEditMode = true;
		Frames(1);
		// Turning on another toggle clears GetInEditMode, so only one toggle stays on at a time.
		Assert.False(to.GetInEditMode);
		Near(new Vector3(7, 0, 0), to.transform.localPosition);
		to.ZeroInEditMode = true;
		Frames(1);
		Assert.False(to.SetInEditMode || to.ZeroInEditMode);
		Near(Vector3.zero, to.transform.localPosition);

		// In play mode, reactivating applies the stored pose (7,0,0) and the scale, and clears the
		// edit toggle.
		Application.isPlaying = true;
		to.GetInEditMode = true;
		to.gameObject.SetActive(false);
		to.gameObject.SetActive(true);
		Assert.False(to.GetInEditMode);
		Near(new Vector3(7, 0, 0), to.transform.localPosition);
		Near(new Vector3(2, 2, 2), to.transform.localScale);
	}

	[Fact]
	public void ButtonMeshes_ShowTheUvTileOfTheirId_AndTheEditorPreviewRewritesIt()
	{
		Start();
		Vector2[] storeTile = session.Scene.Find("StoreBadge").GetComponent<MeshFilter>().mesh.uv;
		// StoreBadge shows the top-right quarter of the texture, with corners (0.5,1), (1,1),
		// (1,0.5), (0.5,0.5).
		Assert.Equal(new[] { new Vector2(0.5f, 1), Vector2.one, new Vector2(1, 0.5f), new Vector2(0.5f, 0.5f) }, storeTile);

		GameObject badge = session.Scene.Find("MenuBadge");
		button_mesh_swapper swapper = badge.GetComponent<button_mesh_swapper>();
		Mesh mesh = badge.GetComponent<MeshFilter>().mesh;
		// Id 0 gives the top-left quarter and id 7 the bottom-left, in the same corner order.
		swapper.Change(0);
		Assert.Equal(new[] { Vector2.up, new Vector2(0.5f, 1), new Vector2(0.5f, 0.5f), new Vector2(0, 0.5f) }, mesh.uv);
		Vector2[] bottomLeft = { new Vector2(0, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0), Vector2.zero };
		swapper.Change(7);
		Assert.Equal(bottomLeft, mesh.uv);

		// In play a repeated id is skipped; the editor's preview puts the tile back every frame.
		mesh.uv = new Vector2[4];
		// Asking for the same id again in play mode leaves the overwritten uv untouched.
		swapper.Change(7);
		Assert.Equal(new Vector2[4], mesh.uv);
		Application.isPlaying = false;
		session.Frame();
		// One edit-mode frame puts back the tile for the current id.
		Assert.Equal(bottomLeft, mesh.uv);
	}
}
