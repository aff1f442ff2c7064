using UnityEngine;

public class RandomGenerator : MonoBehaviour
{

    static string key;
    static string initVector;

    public static void RandomRangeGenerate()
    {
    }
    /// <summary>
    /// One weighted range. probability is this entry's share of the total, and the shares are meant
    /// to add up to 1.
    /// </summary>
    private struct RandomSelection
    {
        public float probability;

        // Minimum and maximum values to generate for this selection
        private int minValue;
        private int maxValue;

        // Defines a custom random selection
        // Minimum and maximum values, and the relative probability of being selected
        public RandomSelection(int minValue, int maxValue, float probability)
        {
            this.minValue = minValue; // Inclusive
            this.maxValue = maxValue; // Inclusive
            this.probability = probability;
        }

        // Generate a random value between the stored min and max values
        public int GetValue()
        {
            // Random.Range with ints excludes the upper bound, hence the +1 to include maxValue.
            return Random.Range(minValue, maxValue + 1);
        }
    }

    /// <summary>
    /// Walks a running total of the probabilities. With shares 0.5, 0.3, 0.2 and a roll of 0.65,
    /// the total passes 0.5 and then reaches 0.8, so the second entry is picked. Order of the
    /// arguments therefore matters.
    /// </summary>
    private static int GetRandomValue(params RandomSelection[] selections)
    {
        float value = Random.value;
        float accumulatedProbability = 0;
        foreach (RandomSelection selection in selections)
        {
            accumulatedProbability += selection.probability;
            if (value <= accumulatedProbability)
            {
                return selection.GetValue();
            }
        }
        // Failsafe in case something goes wrong (e.g. total probability is < 1)
        return -1;
    }
}
