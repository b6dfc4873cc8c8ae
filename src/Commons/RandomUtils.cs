/*
 * Picks distinct random integers from a source list. Variants first remove excluded values, top up
 * the result from the excluded values, or extend an existing id list, and one splits a sum into
 * near-equal parts. Each picking loop redraws a random index until it lands on a value not yet
 * chosen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Commons
{
    public class RandomUtils
    {
        public static List<int> s_Array = new List<int> {
        0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };

        /// <summary>
        /// Returns up to randomResCount values of list in random order, capped at list.Count; list
        /// is expected to hold distinct values, since each pick must find one not yet chosen.
        /// </summary>
        public List<int> Generate(List<int> list, int randomResCount)
        {
            if (list.Count < randomResCount)
            {
                randomResCount = list.Count;
            }

            List<int> randomList = new List<int>();

            for (int i = 0; i < randomResCount; i++)
            {
                // Integer Random.Range excludes its upper bound, so the index stays within 0 to
                // Count−1.
                int index = Random.Range(0, list.Count);
                while (randomList.Contains(list[index]))
                {
                    index = Random.Range(0, list.Count);
                }

                randomList.Add(list[index]);
            }

            return randomList;
        }

        public List<int> Generate2(List<int> list, List<int> removeList, int randomResCount)
        {
            // The size is taken before removal because the loop below removes entries from the
            // caller's list in place.
            int baseListCount = list.Count;
            List<int> randomList = new List<int>();

            int length;
            int needListCount;

            //剔除不需要的动物种类
            for (int i = 0; i < removeList.Count; i++)
            {
                if (list.Contains(removeList[i]))
                {
                    list.Remove(removeList[i]);
                }
            }

            length = 0;

            if (list.Count > randomResCount)
            {
                length = randomResCount;
            }else
            {
                length = list.Count;
            }

            //进行动物的匹配 
            for (int i = 0; i < length; i++)
            {
                int index = Random.Range(0, list.Count);
                while (randomList.Contains(list[index]))
                {
                    index = Random.Range(0, list.Count);
                }
    
                randomList.Add(list[index]);
            }

            //取值需要添加的数量
            needListCount = 0;

            // Example: list 0–15, removeList {1,2,3}, 15 requested. The list shrinks to 13, so 13
            // values are picked. Since 3+15>13 and 3≤15, needListCount becomes 0 and then 15−13=2,
            // which adds 1 and 2 to give 15 values.
            if (removeList.Count + randomResCount > list.Count)
            {
                //两种情况
                if (removeList.Count > randomResCount)
                {
                    // This count assumes every removed value was in list. Example: 16 values, 10
                    // removed, 4 requested: 16−10=6, then 4−6=−2, so nothing is added.
                    needListCount = baseListCount - removeList.Count;

                    if (randomList.Count + needListCount > length)
                    {
                        needListCount = randomResCount - needListCount;
                    }
                }
                else
                {
                    needListCount = length - randomList.Count;
                    if (randomList.Count + needListCount < randomResCount)
                    {
                        needListCount = randomResCount - randomList.Count;
                    }
                }

                // The top-up cannot take more than removeList holds.
                for (int i = 0; i < needListCount && i < removeList.Count; i++)
                {
                    randomList.Add(removeList[i]);
                }
            }

            return randomList;
        }

        /// <summary>
        /// Like Generate2 without the top-up, this also removes the excluded values from the
        /// caller's list.
        /// </summary>
        public List<int> Generate(List<int> list, List<int> removeList, int randomResCount)
        {
            List<int> randomList = new List<int>();
            //剔除不需要的动物种类
            for (int i = 0; i < removeList.Count; i++)
            {
                if (list.Contains(removeList[i]))
                {
                    list.Remove(removeList[i]);
                }
            }

            if (list.Count < randomResCount)
            {
                randomResCount = list.Count;
            }

            //进行动物的匹配
            for (int i = 0; i < randomResCount; i++)
            {
                int index = Random.Range(0, list.Count);
                while (randomList.Contains(list[index]))
                {
                    index = Random.Range(0, list.Count);
                }

                randomList.Add(list[index]);
            }

            return randomList;
        }

        /// <summary>
        /// Returns alreadyExistList with duplicates dropped, plus suppleResIdCount new values from
        /// list. With list 0–7 and existing {0,3,7,11}, only 1,2,4,5,6 are free, so a count above 5
        /// adds those five.
        /// </summary>
        public List<int> GenerateSupple(List<int> list, List<int> alreadyExistList, int suppleResIdCount)
        {
            //如果已经存在的数组，包含了最大数量id， 则不用继续补充
            if (alreadyExistList.Count >= list.Count)
            {
                Debug.Log("alreadyExistList.Count == " + alreadyExistList.Count + " ,list.Count == " + list.Count);
                // This returns the source list itself, not the de-duplicated existing ids.
                return list;
            }

            //假设gate表里面存在的动物为： new int[8] {0, 1, 2, 3, 4, 5, 6, 7}
            //当前id: 0,3,7,11， 则需补充且补充一个id: 1,2,4,5,6吧
            List<int> suppleResIdList = new List<int>();
            for (int i = 0; i < alreadyExistList.Count; i++)
            {
                if (!suppleResIdList.Contains(alreadyExistList[i]))
                {
                    suppleResIdList.Add(alreadyExistList[i]);
                }
            }

            // The Exists check ends the loop once no value of list is left unchosen.
            for (int i = 0; i < suppleResIdCount && list.Exists(o => !suppleResIdList.Contains(o)); i++)
            {
                int index = Random.Range(0, list.Count);
                while (suppleResIdList.Contains(list[index]))
                {
                    index = Random.Range(0, list.Count);
                }

                suppleResIdList.Add(list[index]);
            }

            return suppleResIdList;
        }

        

        /// <summary>
        /// Returns averageValue+1 for the first sumCount−randomResCount×averageValue parts and
        /// averageValue for the rest; sum 10, average 3, count 3 gives {4,3,3}. The parts add up to
        /// sumCount only when the sum lies between averageValue×count and (averageValue+1)×count.
        /// </summary>
        public List<int> Generate(int sumCount, int averageValue, int randomResCount)
        {
            int averageCount = CalculateAverageCount(sumCount, averageValue, randomResCount);

            List<int> randomList = new List<int>();
            for (int i = 0; i < randomResCount; i++)
            {
                if (i < averageCount)
                {
                    randomList.Add(averageValue + 1);
                }
                else
                {
                    randomList.Add(averageValue);
                }
            }

            return randomList;
        }

        private int CalculateAverageCount(int sumCount, int averageValue, int randomResCount)
        {
            return sumCount - randomResCount * averageValue;
        }
    }
}
