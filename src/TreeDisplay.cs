/*
 * Recycles a fixed pool of tree transforms along the road. Every generationTime seconds, AddTree
 * returns trees the car has passed to the available pool. If placement is enabled, it then takes a
 * random available tree and puts it at the horizon, or minDist past the last placed tree when that
 * tree is still within minDist of the horizon. StopObsticles and StartObsticles only turn
 * placement on and off; recycling goes on either way.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreeDisplay : MonoBehaviour {

	public Transform[] trees;
	List<Transform> AvailableTrees = new List<Transform>();
	List<Transform> ActiveTrees = new List<Transform>();
	public Transform horizon;
	private int totalTreesDisplayed;
	public int minDist = 50;
	public float generationTime = 5;
    Transform lastTree;
    Transform usedTree;
    Transform car;

    public bool enableTrees = true;

	void Awake () {
		for(int i=0; i < trees.Length; i++) {
			AvailableTrees.Add (trees[i]);			
		}

            // The car is read in Awake, so ControlScript.newVehicle must exist before this object
            // wakes.
            car = ControlScript.newVehicle.gameObject.transform ;
	}

  
	void Start () {
		TreeGeneration();
	}

	void TreeGeneration() {
		// The first tree appears after one full generationTime, not at Start.
		InvokeRepeating("AddTree", generationTime, generationTime);
	}

    public void StopObsticles() {
        enableTrees = false;
    }

    public void StartObsticles()
    {
        enableTrees = true;
    }

	void AddTree() {
		
		// Remove any tree that is in the activeList and behind the player
		for(int t = 0; t < ActiveTrees.Count; t++) {
			Transform tree = ActiveTrees[t];
			Vector3 forward = tree.TransformDirection(Vector3.forward);
			Vector3 toOther = car.transform.position - tree.position;
			// A tree counts as passed when the car lies ahead along the tree's own forward axis,
			// so trees need to face the direction of travel.
			if(Vector3.Dot(forward, toOther) > 0) {
				ActiveTrees.RemoveAt(t);
				SetTreeAvailble(tree);
			}
		}

        if (enableTrees && AvailableTrees.Count > 0)
        { 
            // The integer Random.Range excludes its upper bound, so the index is always within the
            // list.
            int ranNumber = Random.Range(0 , AvailableTrees.Count);
            usedTree = AvailableTrees[ranNumber];
            AvailableTrees.RemoveAt(ranNumber);

            if (totalTreesDisplayed == 0)
            {
                usedTree.position = horizon.position;
                lastTree = usedTree;
            }
            else
            {
                // Example with minDist 50: a horizon at z 400 and a last tree at z 370 give a
                // distance of 30, so the new tree goes to z 420. With the last tree at z 300 the
                // distance is 100, so the new tree goes to the horizon.
                float distance = horizon.position.z - lastTree.position.z;
                distance = Mathf.Abs(distance);

                if (distance < minDist)
                {
                    // In this case x and y are set to 0 instead of taken from the horizon.
                    usedTree.position = new Vector3(0, 0, lastTree.position.z + minDist);
                }
                else
                {
                    usedTree.position = horizon.position;
                }
                lastTree = usedTree;
            }

            ActiveTrees.Add(usedTree);
            totalTreesDisplayed++;
        }
	}

	public void SetTreeAvailble(Transform tree) {
		AvailableTrees.Add (tree);
	}

	private void OnDrawGizmosSelected() {
	}
}
