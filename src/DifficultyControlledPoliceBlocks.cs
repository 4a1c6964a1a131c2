/*
 * Places police road blocks ahead of the player car and raises difficulty with play time. Whenever
 * the car is 50 units past the last block position, the position moves forward by deltaDistance
 * plus a random offset. A randomly picked block, different from the previous one when possible, is
 * then reset and moved there. Every difficultyTimeInMinutes of play a flag is set, and the next
 * pick steps easy to medium or medium to hard. Each step widens the pool of blocks and switches to
 * that level's spacing. totalBlocksPassed counts placements and is read and reset by other
 * scripts.
 */
using UnityEngine;
using System;


public class DifficultyControlledPoliceBlocks : MonoBehaviour
{
    private enum difficultyStates
    {
        easy = 0,
        medium = 1,
        hard = 2
    }

    public Horizon _horizon;
    public Transform[] RoadBlock;
    private int lastRoadBlockKey;
    private Transform _horizonTransform;

    public float deltaDistance;
    public float mediumDeltaDistance;
    public float hardDeltaDistance;
    public VehicleParent car;
    private Vector3 lastRoadBlockPosition;
    private System.Random randSelect;

    private difficultyStates currentDifficulty = difficultyStates.easy;
    public int easyBlocksIndex = 0;
    public int mediumBlocksIndex = 0;
    private int currentBlocksIndex;
    private bool changeDifficulty;
    private float playTime;
    public float totalBlocksPassed = -1;
    public float difficultyTimeInMinutes = 2;

    public bool RoadBlocksActive = true;


    private void Start()
    {
        car = GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleParent>();
        lastRoadBlockPosition = RoadBlock[0].transform.position;
        randSelect = new System.Random((int)DateTime.Now.Ticks);

        // Converted to seconds once here; from then on Update compares accumulated play time
        // against this field in seconds.
        difficultyTimeInMinutes = difficultyTimeInMinutes * 60;

    }

    public void ResetBlocks()
    {
        // Only z moves to the car, so the next block lands about deltaDistance ahead of the car's
        // current position; all blocks are first parked at z -1000.
        lastRoadBlockPosition = new Vector3(lastRoadBlockPosition.x, lastRoadBlockPosition.y, car.transform.position.z);

        foreach (Transform block in RoadBlock)
        {
            //Reset block
            block.position = new Vector3(0, lastRoadBlockPosition.y, -1000);
        }

        RepositionRoadBlock();
    }

    void Update()
    {
        playTime += Time.deltaTime;

        if (playTime > difficultyTimeInMinutes)
        {
            changeDifficulty = true;
            playTime = 0;
        }
        if (car != null)
        {
            if (car.transform.position.z > lastRoadBlockPosition.z + 50.0f)
            {
                RepositionRoadBlock();
            }
        }
    }

    private int PickRoadBlock(int exculdeBlock)
    {
        int value;

        int possibleBlocks = RoadBlock.Length;

        if (changeDifficulty)
        {

            switch (currentDifficulty)
            {
                case difficultyStates.easy:
                    currentDifficulty = difficultyStates.medium;
                    changeDifficulty = false;
                    break;
                case difficultyStates.medium:
                    currentDifficulty = difficultyStates.hard;
                    changeDifficulty = false;
                    break;

                default:
                    currentDifficulty = difficultyStates.hard;
                    changeDifficulty = false;
                    break;
            }

        }

        switch (currentDifficulty)
        {
            case difficultyStates.easy:
                // Easy draws from indices 0 to easyBlocksIndex - 1 and medium from 0 to
                // mediumBlocksIndex - 1, so blocks allowed at lower levels must come first in
                // RoadBlock; easy keeps the deltaDistance it started with.
                possibleBlocks = easyBlocksIndex;
                break;
            case difficultyStates.medium:
                possibleBlocks = mediumBlocksIndex;
                deltaDistance = mediumDeltaDistance;
                break;
            case difficultyStates.hard:
                possibleBlocks = RoadBlock.Length;
                deltaDistance = hardDeltaDistance;
                break;

            default:
                break;
        }



        // Repeats until it differs from the last block; a range holding only that block or no
        // block keeps the first pick.
        do
        {
            value = randSelect.Next(0, possibleBlocks);
        } while (value == exculdeBlock && possibleBlocks > 1);

        lastRoadBlockKey = value;
        return value;
    }

    public void RepositionRoadBlock()
    {
        if (RoadBlocksActive)
        {
            totalBlocksPassed++;
            // x is set to 0 and z advances by deltaDistance plus an integer from -100 to 99; e.g.
            // z 2000 with spacing 400 and offset 25 gives 2425.
            lastRoadBlockPosition = new Vector3(0, lastRoadBlockPosition.y, lastRoadBlockPosition.z + deltaDistance + UnityEngine.Random.Range(-100, 100));
            int index = PickRoadBlock(lastRoadBlockKey);

            RoadBlock[index].SendMessage("ResetRoadBlock");
            RoadBlock[index].position = lastRoadBlockPosition;

        }
    }






}
