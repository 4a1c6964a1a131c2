/*
 * Picks an index with a chance proportional to its weight, and can log how 1000 picks spread
 * across a weight set.
 */
using UnityEngine;
using System.Linq;

public class WeightedProbability : MonoBehaviour
{
    // returns Random Number between min and max
    public static float rand(float min, float max)
    {
        return Random.value * (max - min) + min;
    }  

    // Weights to Values
    // returns the index
    public static int getRandomItem(float[] weight)
    {
        float totalWeight = weight.Sum();
        float randomWeightValue = rand(0, totalWeight);

        float evaluatedWeight = 0;
        // Returns the first index whose running total reaches the draw. With weights 1 and 3 the
        // total is 4; a draw of 2.5 passes 1 and stops at 4, giving index 1.
        for (int i = 0; i < weight.Length; i++)
        {
            evaluatedWeight = evaluatedWeight + weight[i];

            if (randomWeightValue <= evaluatedWeight)
            {
               return i;
            }
        }
        // Reached with an empty array, where the total and the draw are both 0.
        return 0;
    }  
    static public void TestWeights(float[] weights)
    {
        int[] results = new int[weights.Length];

        for (int experiment = 0; experiment < 1000; experiment++ )
        {
           int result = getRandomItem(weights);
           results[result]++;
        }
        for (int i = 0; i < results.Length; i++)
        {
            Debug.Log(" Key "+i +" Total "+ results[i]);
        }
    }
}
