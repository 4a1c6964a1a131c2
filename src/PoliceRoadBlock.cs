/*
 * Keeps police roadblocks appearing ahead of the player by moving one pooled block forward
 * whenever the car passes the last one. Update watches the car's z, RepositionRoadBlock advances
 * the position and places a block, and PickRoadBlock avoids reusing the previous block.
 * ResetBlocks restarts the sequence from the car.
 */
using UnityEngine;
using System;
public class PoliceRoadBlock : MonoBehaviour {


    public Horizon _horizon;
    public Transform[] RoadBlock;
    private int lastRoadBlockKey;
    private Transform _horizonTransform;
    public float deltaDistance;
    public VehicleParent car;
    private Vector3 lastRoadBlockPosition;
    private System.Random randSelect;
	// Use this for initialization
	void Start () {
        car = GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleParent>();
        lastRoadBlockPosition = RoadBlock[0].transform.position;
        randSelect = new System.Random((int)DateTime.Now.Ticks);


   	}
   public void ResetBlocks(){

        lastRoadBlockPosition = new Vector3(
            lastRoadBlockPosition.x,
            lastRoadBlockPosition.y,
            car.transform.position.z);
        foreach (Transform t in RoadBlock)
        {

            t.position = new Vector3(0, lastRoadBlockPosition.y, -1000);
        }
        RepositionRoadBlock();
    }
	
	// Update is called once per frame
	void Update () {
        if (car != null)
        {
            // Fires once the car is 50 units past the last block; for a block at z 780, that
            // happens when the car passes z 830.
            if (car.transform.position.z > lastRoadBlockPosition.z + 50)
            {
                RepositionRoadBlock();
            }
        }
	}
    private int PickRoadBlock(int exculdeBlock){
        int key;
       

        do
        {
            key = randSelect.Next(0,RoadBlock.Length);
           

        } while (key == exculdeBlock && RoadBlock.Length > 1);
        lastRoadBlockKey = key;
        return key;
    }
    public void RepositionRoadBlock()
    {

        // The next z is the last z plus deltaDistance plus an integer from -100 to 99, with x
        // forced to 0; for example, 500 + 300 - 20 = 780.
        lastRoadBlockPosition = new Vector3(0, lastRoadBlockPosition.y, lastRoadBlockPosition.z + deltaDistance + UnityEngine.Random.Range(-100, 100));
        
        
      int key =  PickRoadBlock(lastRoadBlockKey);
        RoadBlock[key].SendMessage("ResetRoadBlock");
        RoadBlock[key].position = lastRoadBlockPosition;
    }
}
