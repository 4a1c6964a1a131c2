/*
 * Checks the endless road and what is placed on it. The first test has the car enter each road
 * part's trigger in turn. It checks that the next part starts where the current one ends, that
 * each part in use ends ahead of the car, and that leaving the trigger moves the road blocker to
 * 10 units before the part just passed. The second test follows the horizon spawner 300 units
 * ahead of the car as it places traffic, obstacles on the obsticlePoints lanes, trees and police
 * blocks. It then stops the horizon at the StopZone and checks how obstacles and blocks are reused
 * while the trees stay put.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests : GameTest
{
	[Fact]
	public void EachRoadPartTheCarEntersLaysTheNextAheadAndRecyclesThosePassed()
	{
		StageScene stage = StageScene.Load();
		RoadCreator roads = stage.Roads;
		// At load, two parts are laid, starting at z = 0 and z = 200.
		Assert.Equal(new float[] { 0, 200 }, roads.UsedParts.Select(p => p.roadStart.position.z));
		for (int i = 0; i < 4; i++)
		{
			RoadPart part = roads.currentRoadPart;
			RoadTrigger trigger = part.roadBlock.GetComponentInChildren<RoadTrigger>();
			stage.DriveTo(trigger);
			stage.Enter(trigger);
			Assert.NotSame(part, roads.currentRoadPart);
			Assert.Equal(part.roadEnd.position.z, roads.currentRoadPart.roadStart.position.z);
			// Each entry recycles every part whose end lies behind the car.
			Assert.True(roads.UsedParts.All(p => p.roadEnd.position.z > stage.Car.transform.position.z));
			stage.Leave(trigger);
			// The blocker goes 10 units behind the start of the part just left.
			Assert.Equal(part.roadStart.position.z - 10, roads.roadBlocker.position.z);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ObstaclesTrafficPoliceBlocksAndTreesArePlacedAheadOfTheCarAndRecycledOnceBehind()
	{
		StageScene stage = StageScene.Load();
		Host.RunFrames(1);
		foreach (Transform block in stage.PoliceBlocks.RoadBlock.Concat(stage.OldPoliceBlocks.RoadBlock))
			block.GetComponentInChildren<RoadBlockOpenArea>().transform.localPosition = Vector3.up * 3;
		stage.Go();
		Transform car = stage.Car.transform;
		float[] lanes = stage.Horizon.obsticlePoints.Select(p => p.position.x).ToArray();
		// At the start the horizon sits 300 units ahead of the car.
		Assert.Equal(car.position.z + 300, stage.Horizon.transform.position.z, 0);
		Assert.True(Host.RunUntil(() => stage.Traffic.Any(t => t.gameObject.activeSelf), 10));
		Transform traffic = stage.Traffic.First(t => t.gameObject.activeSelf).transform;
		Assert.Contains(traffic.position.x, lanes);
		float trafficZ = traffic.position.z;
		Host.RunFrames(1);
		// Traffic is spawned ahead of the car and moves forward each frame.
		Assert.True(traffic.position.z > trafficZ && trafficZ > car.position.z);
		Assert.True(Host.RunUntil(() => stage.Obstacles.Any(o => o.gameObject.activeSelf), 10));
		BreakableObject placed = stage.Obstacles.First(o => o.gameObject.activeSelf);
		Assert.Contains(placed.transform.position.x, lanes);
		Assert.InRange(placed.transform.position.z - car.position.z, 0, 300);
		Assert.Contains(stage.Trees.trees, t => t.position.z > car.position.z + 100);

		Assert.True(Host.RunUntil(() => stage.Horizon.transform.position.z >= stage.StopZone.transform.position.z, 10));
		// Once the horizon reaches the stop zone, the test sends the trigger message itself.
		stage.StopZone.SendMessage("OnTriggerEnter", stage.Horizon.GetComponent<Collider>());
		// Tree positions are recorded after the stop, so the later comparison shows the trees no
		// longer move.
		Vector3[] trees = stage.Trees.trees.Select(t => t.position).ToArray();
		BreakableObject first = stage.Obstacles[0];
		float passed = first.transform.position.z;
		// The first obstacle must be moved more than 300 units forward, reappearing 250 to 300.1
		// units ahead of the car on lane index 1.
		Assert.True(Host.RunUntil(() => first.transform.position.z > passed + 300, 40));
		Assert.True(first.gameObject.activeSelf);
		Assert.InRange(first.transform.position.z - car.position.z, 250, 300.1f);
		Assert.Equal(lanes[1], first.transform.position.x);
		Assert.Equal(trees, stage.Trees.trees.Select(t => t.position));

		foreach (Transform block in stage.PoliceBlocks.RoadBlock.Concat(stage.OldPoliceBlocks.RoadBlock))
			Assert.Equal(Vector3.zero, block.GetComponentInChildren<RoadBlockOpenArea>().transform.localPosition);
		Assert.True(Host.RunUntil(() => stage.PoliceBlocks.RoadBlock.Any(b => b.position.z > car.position.z + 140), 10));
		Assert.True(Host.RunUntil(() => stage.OldPoliceBlocks.RoadBlock.Any(b => b.position.z > car.position.z + 140), 10));
		Assert.True(stage.PoliceBlocks.totalBlocksPassed >= 2);

		// A range of one police block places that block each time.
		stage = StageScene.Load(more: s => s.PoliceBlocks.easyBlocksIndex = 1);
		stage.Go();
		Assert.True(Host.RunUntil(() => stage.PoliceBlocks.totalBlocksPassed >= 2, 20));
		// With a single block, the block at index 0 is again ahead of the car after two passes.
		Assert.True(stage.PoliceBlocks.RoadBlock[0].position.z > stage.Car.transform.position.z);
		Assert.Empty(Host.Errors);
	}
}
