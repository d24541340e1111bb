/*
 * Picks one key from a dictionary of integer weights, giving each key a chance equal to its weight
 * divided by the total. For example, {A:1, B:3} sums to 4, and Random.Range(0, 4) returns 0 to 3.
 * A value of 0 returns A and 1 to 3 return B, so B wins three times in four.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
namespace GuildMaster
{
    public static class ProbabilityRatio<T>
    {

        /// <summary>確率の結果を返す</summary>
        public static T GetResult(Dictionary<T, int> events)
        {
            // 値の合計値を取得
            var sumProbabilityValue = 0;
            foreach (var item in events)
            {
                sumProbabilityValue += item.Value;
            }

            // 0から合計までの値をランダムに取得
            var randomValue = Random.Range(0, sumProbabilityValue);

            // 確率を走査
            var currentProbability = 0;
            foreach (var item in events)
            {
                currentProbability += item.Value;

                // 確率を満たしている場合は結果として返却
                if (randomValue < currentProbability)
                {
                    return item.Key;
                }
            }

            // nullを防ぐための保険コード
            return events.FirstOrDefault(x => x.Value > 0).Key;
        }
    }
}
