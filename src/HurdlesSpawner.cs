/*
 * Keeps a stream of pooled obstacles, coin patterns and powerups ahead of the player along z.
 * StartSpawningHurdles sets a z cursor and turns spawning on. Each Update then places one item
 * just past the cursor while the cursor is within maxSpawnDistance of the player, and moves the
 * cursor forward by that item's length and offset. GetNextHurdleType picks the kind, SpawnHurdle
 * picks the prefab and lane, and SpawnHurdleOnOtherSlot may fill a second lane at the same z.
 * Every spawned instance is recorded in activeHurdles so the delete methods can return it to
 * SimplePool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class HurdlesSpawner : MonoBehaviour
{
	/// <summary>
	/// Indexed by lane 0, 1 and 2. Lanes are drawn with Random.Range(0, 3), so at least three
	/// entries are needed, and lane 1 is the one that gets no xOffset.
	/// </summary>
	public float[] laneXPositions;

	public Hurdle[] barrierhurdles;

	public Hurdle[] vehiclehurdles;

	public Hurdle[] movingVehiclehurdles;

	public Hurdle[] busStophurdles;

	public Hurdle[] rampHurdles;

	public Hurdle[] coinPatterns;

	public Hurdle[] Powerups;

	public float startOffset;

	public float offset;

	public bool canSpawnHurdle;

	private static HurdlesSpawner _instance = null;

	private Transform playerTransform;

	/// <summary>
	/// Z cursor. Each item is placed at this value plus its length and offset, and the cursor then
	/// advances by the same sum. Example: a cursor of 50 with length 10 and offset 5 places the
	/// item at 65 and leaves the cursor at 65.
	/// </summary>
	public float hurldesSpawnZ = 10f;

	public float hurdleSpawnInterval = 2f;

	public float safeZone = 1f;

	public int maxHurdlesCount = 10;

	public float maxSpawnDistance = 100f;

	/// <summary>
	/// Holds every instance spawned here, from any pool array. The delete methods walk it backwards
	/// so RemoveAt does not shift entries that have not been visited yet.
	/// </summary>
	public List<GameObject> activeHurdles;

	public float PowerupSpawnTime;

	/// <summary>
	/// Counts down only on Update frames that spawn. Awake, StartSpawningHurdles and each powerup
	/// spawn reset it to PowerupSpawnTime.
	/// </summary>
	public float powerupTimer;

	/// <summary>
	/// Holds the kind returned by the previous GetNextHurdleType call. NONE forces MOVINGVEHICLES
	/// next, and VEHICLE turns the top 5% of the roll into NONE.
	/// </summary>
	private HURDLTYPE lastHurdle;

	public static HurdlesSpawner getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<HurdlesSpawner>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
		activeHurdles = new List<GameObject>();
		// Throws if no object is tagged Player, because the null result is dereferenced. Update
		// and the delete methods rely on this transform.
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		canSpawnHurdle = false;
		powerupTimer = PowerupSpawnTime;
		lastHurdle = HURDLTYPE.OTHER;
	}

	public void StartSpawningHurdles()
	{
		powerupTimer = PowerupSpawnTime;
		// Starts the cursor maxSpawnDistance behind the road's spawn point, so the first Update
		// frames fill the stretch up to playerZ + maxSpawnDistance, one item per frame.
		hurldesSpawnZ = RoadManager.getInstance.spawnZ - maxSpawnDistance;
		canSpawnHurdle = true;
	}

	public void DeleteSpawnedHurdles()
	{
		canSpawnHurdle = false;
		for (int i = activeHurdles.Count - 1; i >= 0; i--)
		{
			SimplePool.Despawn(activeHurdles[i]);
			activeHurdles.RemoveAt(i);
		}
		activeHurdles.Clear();
	}

	/// <summary>
	/// Clears everything within 50 units of the player in 3D and stops spawning. Spawning stays off
	/// until canSpawnHurdle is set true again, for example by StartSpawningHurdles, which also
	/// resets the cursor.
	/// </summary>
	public void DeleteNearbyHurdles()
	{
		canSpawnHurdle = false;
		for (int i = activeHurdles.Count - 1; i >= 0; i--)
		{
			float distance = Vector3.Distance(activeHurdles[i].transform.position, playerTransform.position);
			if (distance <= 50f)
			{
				SimplePool.Despawn(activeHurdles[i]);
				activeHurdles.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Warms SimplePool with one instance of each barrier and ramp prefab.
	/// </summary>
	private void PreSpawnHurdles()
	{
		for (int i = 0; i < barrierhurdles.Length; i++)
		{
			SimplePool.Preload(barrierhurdles[i].gameObject, 1);
		}
		for (int j = 0; j < rampHurdles.Length; j++)
		{
			SimplePool.Preload(rampHurdles[j].gameObject, 1);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (canSpawnHurdle)
		{
			float spawnLimitZ = playerTransform.position.z + maxSpawnDistance;
			// At most one item is placed per frame while the cursor is behind this limit, so a
			// large gap is filled over several frames.
			if (hurldesSpawnZ < spawnLimitZ)
			{
				// When the timer reaches zero, a powerup takes this frame's slot instead of a
				// hurdle.
				powerupTimer -= Mathf.Abs(Time.deltaTime);
				if (powerupTimer <= 0f)
				{
					SpawnRandomPowerup();
				}
				else
				{
					// Random.Range with ints excludes the upper bound, so slots is 1 or 2 with
					// equal odds.
					SpawnHurdle(GetNextHurdleType(), UnityEngine.Random.Range(1, 3), true);
				}
				DeleteHurdle();
			}
		}
	}

	/// <summary>
	/// Places one random powerup in a random lane, using the same lane offset and cursor rules as
	/// SpawnHurdle, and resets powerupTimer.
	/// </summary>
	private void SpawnRandomPowerup()
	{
		Debug.Log("Spawing Powerup");
		powerupTimer = PowerupSpawnTime;
		int index = 0;
		int lane = UnityEngine.Random.Range(0, 3);
		float xOffset = 0f;
		Vector3 position = Vector3.zero;
		GameObject item = null;
		index = UnityEngine.Random.Range(0, Powerups.Length);
		xOffset = 0f;
		// Side lanes push the item outward: lane 0 subtracts xOffset, lane 2 adds it, and lane 1
		// keeps the lane centre. Example: laneXPositions[0] = -2 with xOffset 0.5 gives x = -2.5.
		if (lane != 1)
		{
			if (lane == 0)
			{
				xOffset = Powerups[index].xOffset * -1f;
			}
			else
			{
				xOffset = Powerups[index].xOffset;
			}
		}
		position = new Vector3(laneXPositions[lane] + xOffset, Powerups[index].yOffset, hurldesSpawnZ + Powerups[index].length + Powerups[index].offset);
		item = SimplePool.Spawn(Powerups[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		activeHurdles.Add(item);
		hurldesSpawnZ += Powerups[index].length + Powerups[index].offset;
	}

	/// <summary>
	/// Coroutine that prunes items far behind the player every currentspawnTime seconds until the
	/// game leaves PLAYING.
	/// </summary>
	private IEnumerator HurdlesScheduler()
	{
		while (GameManager.getInstance.gameState == GAMESTATE.PLAYING)
		{
			DeleteHurdle();
			yield return new WaitForSeconds(GameManager.getInstance.currentspawnTime);
		}
		yield return null;
	}

	/// <summary>
	/// Fills a second lane at the first item's z. The given lane is replaced by one of the other
	/// two, chosen by a 0..99 roll: 0..50 (51 values) takes the first option and 51..99 the second.
	/// The passed index is redrawn. With diffHurdles the item comes from SpawnRandomHurdle,
	/// otherwise from myhurdles.
	/// </summary>
	private void SpawnHurdleOnOtherSlot(int randomLane, Vector3 hurdlepos, int randomHurdleIndex, bool diffHurdles, Hurdle[] myhurdles)
	{
		if (randomLane == 1)
		{
			int chance = UnityEngine.Random.Range(0, 100);
			if (chance >= 0 && chance <= 50)
			{
				randomLane = 0;
			}
			else
			{
				randomLane = 2;
			}
		}
		else if (randomLane == 2)
		{
			int chance = UnityEngine.Random.Range(0, 100);
			if (chance >= 0 && chance <= 50)
			{
				randomLane = 0;
			}
			else
			{
				randomLane = 1;
			}
		}
		else if (randomLane == 0)
		{
			int chance = UnityEngine.Random.Range(0, 100);
			if (chance >= 0 && chance <= 50)
			{
				randomLane = 1;
			}
			else
			{
				randomLane = 2;
			}
		}
		// hurdlepos is a struct copy, so changing x and y here leaves the first item untouched and
		// keeps its z. x is the bare lane position, with no xOffset.
		hurdlepos.x = laneXPositions[randomLane];
		randomHurdleIndex = UnityEngine.Random.Range(0, myhurdles.Length);
		if (diffHurdles)
		{
			SpawnRandomHurdle(hurdlepos);
		}
		else
		{
			hurdlepos.y = myhurdles[randomHurdleIndex].yOffset;
			GameObject item = SimplePool.Spawn(myhurdles[randomHurdleIndex].gameObject, hurdlepos, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(item);
		}
	}

	/// <summary>
	/// Spawns one item of the given kind and advances the cursor past it. For BARRIER, BUSSTOP,
	/// RAMP and VEHICLE, a slots value above 1 also fills another lane through
	/// SpawnHurdleOnOtherSlot.
	/// </summary>
	private void SpawnHurdle(HURDLTYPE type, int slots, bool diffrntHurdles)
	{
		int index = 0;
		int lane = UnityEngine.Random.Range(0, 3);
		float xOffset = 0f;
		Vector3 position = Vector3.zero;
		GameObject spawnedHurdle = null;
		switch (type)
		{
		case HURDLTYPE.BARRIER:
			index = UnityEngine.Random.Range(0, barrierhurdles.Length);
			xOffset = 0f;
			if (lane != 1)
			{
				if (lane == 0)
				{
					xOffset = barrierhurdles[index].xOffset * -1f;
				}
				else
				{
					xOffset = barrierhurdles[index].xOffset;
				}
			}
			position = new Vector3(laneXPositions[lane] + xOffset, barrierhurdles[index].yOffset, hurldesSpawnZ + barrierhurdles[index].length + barrierhurdles[index].offset);
			spawnedHurdle = SimplePool.Spawn(barrierhurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(spawnedHurdle);
			hurldesSpawnZ += barrierhurdles[index].length + barrierhurdles[index].offset;
			if (slots > 1)
			{
				SpawnHurdleOnOtherSlot(lane, position, index, diffrntHurdles, barrierhurdles);
			}
			break;
		case HURDLTYPE.BUSSTOP:
			index = UnityEngine.Random.Range(0, busStophurdles.Length);
			// Bus stops are pinned to lane 1, so the xOffset branch below does not apply.
			lane = 1;
			xOffset = 0f;
			if (lane != 1)
			{
				if (lane == 0)
				{
					xOffset = busStophurdles[index].xOffset * -1f;
				}
				else
				{
					xOffset = busStophurdles[index].xOffset;
				}
			}
			position = new Vector3(laneXPositions[lane] + xOffset, busStophurdles[index].yOffset, hurldesSpawnZ + busStophurdles[index].length + busStophurdles[index].offset);
			spawnedHurdle = SimplePool.Spawn(busStophurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(spawnedHurdle);
			hurldesSpawnZ += busStophurdles[index].length + busStophurdles[index].offset;
			if (slots > 1)
			{
				SpawnHurdleOnOtherSlot(lane, position, index, diffrntHurdles, busStophurdles);
			}
			break;
		case HURDLTYPE.RAMP:
			index = UnityEngine.Random.Range(0, rampHurdles.Length);
			xOffset = 0f;
			if (lane != 1)
			{
				if (lane == 0)
				{
					xOffset = rampHurdles[index].xOffset * -1f;
				}
				else
				{
					xOffset = rampHurdles[index].xOffset;
				}
			}
			position = new Vector3(laneXPositions[lane] + xOffset, rampHurdles[index].yOffset, hurldesSpawnZ + rampHurdles[index].length + rampHurdles[index].offset);
			spawnedHurdle = SimplePool.Spawn(rampHurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(spawnedHurdle);
			hurldesSpawnZ += rampHurdles[index].length + rampHurdles[index].offset;
			if (slots > 1)
			{
				SpawnHurdleOnOtherSlot(lane, position, index, diffrntHurdles, rampHurdles);
			}
			break;
		// TUNNEL spawns nothing and leaves the cursor where it is, so the next Update frame rolls
		// again.
		case HURDLTYPE.TUNNEL:
			break;
		case HURDLTYPE.VEHICLE:
			index = UnityEngine.Random.Range(0, vehiclehurdles.Length);
			xOffset = 0f;
			if (lane != 1)
			{
				if (lane == 0)
				{
					xOffset = vehiclehurdles[index].xOffset * -1f;
				}
				else
				{
					xOffset = vehiclehurdles[index].xOffset;
				}
			}
			position = new Vector3(laneXPositions[lane] + xOffset, vehiclehurdles[index].yOffset, hurldesSpawnZ + vehiclehurdles[index].length + vehiclehurdles[index].offset);
			spawnedHurdle = SimplePool.Spawn(vehiclehurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(spawnedHurdle);
			hurldesSpawnZ += vehiclehurdles[index].length + vehiclehurdles[index].offset;
			if (slots > 1)
			{
				SpawnHurdleOnOtherSlot(lane, position, index, diffrntHurdles, vehiclehurdles);
			}
			break;
		// Moving vehicles are turned 180° about y and never take a second lane.
		case HURDLTYPE.MOVINGVEHICLES:
			index = UnityEngine.Random.Range(0, movingVehiclehurdles.Length);
			xOffset = 0f;
			if (lane != 1)
			{
				if (lane == 0)
				{
					xOffset = movingVehiclehurdles[index].xOffset * -1f;
				}
				else
				{
					xOffset = movingVehiclehurdles[index].xOffset;
				}
			}
			position = new Vector3(laneXPositions[lane] + xOffset, movingVehiclehurdles[index].yOffset, hurldesSpawnZ + movingVehiclehurdles[index].length + movingVehiclehurdles[index].offset);
			spawnedHurdle = SimplePool.Spawn(movingVehiclehurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 180f, 0f)));
			activeHurdles.Add(spawnedHurdle);
			hurldesSpawnZ += movingVehiclehurdles[index].length + movingVehiclehurdles[index].offset;
			break;
		case HURDLTYPE.COINS:
			index = UnityEngine.Random.Range(0, coinPatterns.Length);
			// Coin patterns are placed at x = 0 whatever lane was drawn, and get no second slot.
			position = new Vector3(0f, coinPatterns[index].yOffset, hurldesSpawnZ + coinPatterns[index].length + coinPatterns[index].offset);
			spawnedHurdle = SimplePool.Spawn(coinPatterns[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(spawnedHurdle);
			hurldesSpawnZ += coinPatterns[index].length + coinPatterns[index].offset;
			break;
		case HURDLTYPE.NONE:
			// NONE leaves a 400-unit empty stretch, and GetNextHurdleType then returns
			// MOVINGVEHICLES.
			hurldesSpawnZ += 400f;
			break;
		}
	}

	/// <summary>
	/// Barrier placement anchored to RoadManager's spawnZ instead of the cursor, without advancing
	/// the cursor. The second-lane choice is inlined with the same 51/49 split.
	/// </summary>
	private void SpawnBarrier(int slots, bool diffHurdles)
	{
		int index = UnityEngine.Random.Range(0, barrierhurdles.Length);
		int lane = UnityEngine.Random.Range(0, 3);
		Vector3 position = Vector3.zero;
		float xOffset = 0f;
		if (lane != 1)
		{
			if (lane == 0)
			{
				xOffset = barrierhurdles[index].xOffset * -1f;
			}
			else
			{
				xOffset = barrierhurdles[index].xOffset;
			}
		}
		position = new Vector3(laneXPositions[lane] + xOffset, barrierhurdles[index].yOffset, RoadManager.getInstance.spawnZ + barrierhurdles[index].length + barrierhurdles[index].offset);
		GameObject item = SimplePool.Spawn(barrierhurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		activeHurdles.Add(item);
		if (slots <= 1)
		{
			return;
		}
		if (lane == 1)
		{
			int chance = UnityEngine.Random.Range(0, 100);
			if (chance >= 0 && chance <= 50)
			{
				lane = 0;
			}
			else
			{
				lane = 2;
			}
		}
		else if (lane == 2)
		{
			int chance = UnityEngine.Random.Range(0, 100);
			if (chance >= 0 && chance <= 50)
			{
				lane = 0;
			}
			else
			{
				lane = 1;
			}
		}
		else if (lane == 0)
		{
			int chance = UnityEngine.Random.Range(0, 100);
			if (chance >= 0 && chance <= 50)
			{
				lane = 1;
			}
			else
			{
				lane = 2;
			}
		}
		position.x = laneXPositions[lane];
		index = UnityEngine.Random.Range(0, barrierhurdles.Length);
		if (diffHurdles)
		{
			SpawnRandomHurdle(position);
			return;
		}
		position.y = barrierhurdles[index].yOffset;
		GameObject item2 = SimplePool.Spawn(barrierhurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		activeHurdles.Add(item2);
	}

	/// <summary>
	/// Picks the kind of a second-slot item from a 0..99 roll: 0..30 a barrier, 31..40 the first
	/// ramp, 41..50 a coin pattern moved to x = 0, and 51..99 a vehicle. Example: a roll of 45
	/// falls through the ramp and vehicle tests and reaches the coin branch.
	/// </summary>
	private void SpawnRandomHurdle(Vector3 pos)
	{
		Vector3 position = pos;
		GameObject item = null;
		int chance = UnityEngine.Random.Range(0, 100);
		if (chance >= 0 && chance <= 30)
		{
			int index = UnityEngine.Random.Range(0, barrierhurdles.Length);
			position.y = barrierhurdles[index].yOffset;
			item = SimplePool.Spawn(barrierhurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(item);
		}
		else if (chance > 30 && chance <= 40)
		{
			int index = 0;
			position.y = rampHurdles[index].yOffset;
			item = SimplePool.Spawn(rampHurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(item);
		}
		else if (chance > 50 && chance <= 60)
		{
			int index = UnityEngine.Random.Range(0, vehiclehurdles.Length);
			position.y = vehiclehurdles[index].yOffset;
			item = SimplePool.Spawn(vehiclehurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(item);
		}
		else if (chance > 60 && chance <= 70)
		{
			int index = UnityEngine.Random.Range(0, vehiclehurdles.Length);
			position.y = vehiclehurdles[index].yOffset;
			item = SimplePool.Spawn(vehiclehurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(item);
		}
		else if (chance > 40 && chance <= 50)
		{
			int index = UnityEngine.Random.Range(0, coinPatterns.Length);
			position.x = 0f;
			position.y = coinPatterns[index].yOffset;
			item = SimplePool.Spawn(coinPatterns[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(item);
		}
		else
		{
			int index = UnityEngine.Random.Range(0, vehiclehurdles.Length);
			position.y = vehiclehurdles[index].yOffset;
			item = SimplePool.Spawn(vehiclehurdles[index].gameObject, position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			activeHurdles.Add(item);
		}
	}

	/// <summary>
	/// Returns to the pool each item more than 200 units behind the player along z.
	/// </summary>
	private void DeleteHurdle()
	{
		for (int i = activeHurdles.Count - 1; i >= 0; i--)
		{
			if (activeHurdles[i].transform.position.z < playerTransform.position.z - 200f)
			{
				SimplePool.Despawn(activeHurdles[i]);
				activeHurdles.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Draws the next kind from a 0..99 roll: VEHICLE gets 35 values, COINS 20, BARRIER 35 and
	/// TUNNEL 5. The last 5 go to MOVINGVEHICLES, or to NONE if the previous kind was VEHICLE.
	/// After NONE the roll is ignored and MOVINGVEHICLES follows.
	/// </summary>
	private HURDLTYPE GetNextHurdleType()
	{
		HURDLTYPE nextType = HURDLTYPE.BARRIER;
		int chance = UnityEngine.Random.Range(0, 100);
		if (lastHurdle == HURDLTYPE.NONE)
		{
			nextType = HURDLTYPE.MOVINGVEHICLES;
		}
		else if (chance >= 0 && chance < 30)
		{
			nextType = HURDLTYPE.VEHICLE;
		}
		else if (chance >= 30 && chance < 50)
		{
			nextType = HURDLTYPE.COINS;
		}
		else if (chance >= 50 && chance < 55)
		{
			nextType = HURDLTYPE.VEHICLE;
		}
		else if (chance >= 55 && chance < 80)
		{
			nextType = HURDLTYPE.BARRIER;
		}
		else if (chance >= 80 && chance < 85)
		{
			nextType = HURDLTYPE.TUNNEL;
		}
		else if (chance >= 85 && chance < 90)
		{
			nextType = HURDLTYPE.BARRIER;
		}
		else if (chance >= 90 && chance < 95)
		{
			nextType = HURDLTYPE.BARRIER;
		}
		else if (lastHurdle != HURDLTYPE.VEHICLE)
		{
			nextType = HURDLTYPE.MOVINGVEHICLES;
		}
		else
		{
			nextType = HURDLTYPE.NONE;
		}
		lastHurdle = nextType;
		return nextType;
	}
}
