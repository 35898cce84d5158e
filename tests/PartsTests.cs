/*
 * Tests build single components on bare GameObjects instead of loading the game scene, then start
 * them with Engine.Load and step frames or seconds. They cover water shader keywords, the light
 * direction and mesh write-back, a two-second sweep whose timing is shared between instances, a
 * pool test driven by a mouse click, and a lane-based mover.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld.Water;
using Xunit;

/// <summary>
/// Each component on an object as a scene would hold it.
/// </summary>
public class PartsTests : SceneTest
{
	[Fact]
	public void WaterSetsItsKeywordsLightAndMesh()
	{
		var water = new GameObject("Water").AddComponent<WaterBase>();
		water.sharedMaterial = new Material();
		var displace = water.gameObject.AddComponent<GerstnerDisplace>();
		Transform light = new GameObject("Light").transform;
		light.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
		water.gameObject.AddComponent<SpecularLighting>().specularLight = light;
		Engine.Load();
		// Enabling displacement sets the ON keyword, and disabling flips both keywords at once,
		// without waiting a frame.
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
		displace.enabled = false;
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
		Engine.Frame();
		// A light rotated 90 degrees about x points straight down, so the stored direction has y
		// -1.
		Assert.Equal(-1f, water.sharedMaterial.GetVector("_WorldLightDir").y, 4);

		var mesh = new Mesh { vertices = new Vector3[2], normals = new Vector3[2] };
		var container = new MeshContainer(mesh);
		container.vertices[1] = new Vector3(1f, 2f, 3f);
		container.normals[1] = Vector3.forward;
		// Update writes the edited vertex and normal arrays back into the mesh.
		container.Update();
		Assert.Equal(new Vector3(1f, 2f, 3f), mesh.vertices[1]);
		Assert.Equal(Vector3.forward, mesh.normals[1]);
	}

	[Fact]
	public void SweepTakesTwoSecondsEachWayOnASharedTime()
	{
		// The second sweep's range is ten times wider, and it starts inactive.
		Interpolation first = Sweep(0f, 10f), second = Sweep(0f, 100f);
		second.gameObject.SetActive(false);
		Engine.Load();
		Engine.Run(1f);
		// Halfway through the two seconds, the first sweep is near x 5.
		Assert.InRange(first.transform.position.x, 4.5f, 5.5f);
		Engine.Run(1.02f);
		// At the end the ends swap, so minimum becomes 10 and the sweep heads back.
		Assert.Equal(10f, first.minimum);
		second.gameObject.SetActive(true);
		Engine.Run(0.5f);
		// The late sweep joins the shared time while still on its first leg, so its fraction
		// mirrors the first sweep's.
		Assert.Equal(1f - first.transform.position.x / 10f, second.transform.position.x / 100f, 0.02f);
		// Both active when the sweep ends: t still takes two seconds, and both turn.
		Engine.Run(2.6f);
		Assert.Equal(0f, first.minimum);
		Assert.Equal(100f, second.minimum);
		Assert.Equal(first.transform.position.x / 10f, 1f - second.transform.position.x / 100f, 0.02f);
	}

	/// <summary>
	/// Builds a sweep between the two x values.
	/// </summary>
	static Interpolation Sweep(float minimum, float maximum)
	{
		var sweep = new GameObject("Sweep").AddComponent<Interpolation>();
		sweep.minimum = minimum;
		sweep.maximum = maximum;
		return sweep;
	}

	[Fact]
	public void PoolTestSpawnsAHundredAndClickReturnsTheNearOnes()
	{
		var prefab = new GameObject("Item");
		prefab.SetActive(false);
		var list = new GameObject("ListTest").AddComponent<ListTest>();
		list.objectPrefab = prefab;
		Engine.Load();
		// After one frame ListTest has spawned 100 items at z 0 to 99.
		Engine.Frame();
		Assert.Equal(100, list.activeObjects.Count);
		Assert.All(list.activeObjects, item => Assert.InRange(item.transform.position.z, 0f, 99f));
		var near = list.activeObjects.FindAll(item => item.transform.position.z <= 20f);
		// A click returns items at z 20 or less to the pool and deactivates them.
		Engine.ClickMouse();
		Assert.Equal(100 - near.Count, list.activeObjects.Count);
		Assert.All(list.activeObjects, item => Assert.True(item.transform.position.z > 20f));
		Assert.All(near, item => Assert.False(item.activeSelf));
	}

	[Fact]
	public void OtherMoverRunsForwardAndFollowsItsLane()
	{
		var mover = new GameObject("Mover");
		mover.AddComponent<CharacterController>();
		var movement = mover.AddComponent<PlayerMovement>();
		// The mover reaches top speed 10 within 0.1 seconds and uses three lanes at x -2, 0 and 2.
		movement.Maxspeed = 10f;
		movement.speedChangeTime = 0.1f;
		movement.lanePositions = new float[] { -2f, 0f, 2f };
		Engine.Load();
		Engine.Run(1f);
		Assert.True(mover.transform.position.z > 5f);
		Assert.Equal(0f, mover.transform.position.y);
		movement.OnMoveLeft();
		Engine.Frame();
		// From the middle lane, one move left reaches x -2 within a frame; a second move stays
		// there at the last lane.
		Assert.Equal(-2f, mover.transform.position.x);
		movement.OnMoveLeft();
		Engine.Frame();
		Assert.Equal(-2f, mover.transform.position.x);
	}
}
