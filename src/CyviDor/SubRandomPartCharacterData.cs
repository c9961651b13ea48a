/*
 * Holds inspector-set data only, with no logic. It has a single bornPosition plus a list of
 * bornPositions, and minimum and maximum monster counts defaulting to 4 and 10. Random counts
 * default to 0 and 3, followed by refresh and initial counts, a monster bag list, three boss bag
 * slots and a list of start trigger points.
 */
using UnityEngine;
using System.Collections.Generic;


namespace CyviDor
{
    public class SubRandomPartCharacterData : MonoBehaviour
    {
        public Transform bornPosition;

        public List<Transform> bornPositions = new List<Transform>();

        public int maxMonsterCount = 10;

        public int minMonsterCount = 4;

        public int maxRandomCount = 3;

        public int minRandomCount;

        public int refreshMonsterCount = 1;

        public int initMonsterCount = 4;

        public List<RandomMonsterBagData> randomMonsterBagList = new List<RandomMonsterBagData>();

        public RandomBossBagData randomBossBag;

        public RandomBossBagData randomBossBag1;

        public RandomBossBagData randomBossBag2;

        public List<SceneTriggerPoint> startTriggers = new List<SceneTriggerPoint>();
    }
}
