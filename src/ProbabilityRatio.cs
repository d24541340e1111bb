/*
 * Picks a key at random, each with a chance proportional to its integer weight.
 */
using System.Collections.Generic;
using System.Linq;

public static class ProbabilityRatio<T>
{
    public static T GetResult(Dictionary<T, int> events)
    {
        int total = 0;
        foreach (var e in events)
        {
            total += e.Value;
        }
        // Integer Range excludes total. With weights 1 and 3, value 0 picks the first key and 1 to
        // 3 pick the second.
        var value = UnityEngine.Random.Range(0, total);
        var operationValue = 0;
        foreach (var e in events)
        {
            operationValue += e.Value;
            if (value < operationValue)
            {
                return e.Key;
            }
        }
        return events.FirstOrDefault(x => x.Value > 0).Key;
    }
}
