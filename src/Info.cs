/*
 * Holds stage and level constants and a static controller that tracks the current stage and level,
 * keeps one instantiated level at a time and unlocks levels. LoadLevel and Reset destroy the
 * previous level and instantiate the prefab for CURRENT_STAGE from MyHippoLevelsResources; Back
 * clears it. Win loads the next level or, after a stage's last level, returns to the chooser with
 * the next stage selected.
 */
using UnityEngine;

public class Info : MonoBehaviour {

    public const int STAGES = 5;
    public const int OPEN_STAGES = 4;
    public const int LEVELS_PER_STAGE = 21;
    public static class LevelController
    {
        public const int LITE_LEVEL_COUNT = 10;
        public const int FULL_LEVEL_COUNT = 84;
        
        /// <summary>
        /// -1 means no level is loaded; Reset then does nothing.
        /// </summary>
        public static int CURRENT_LEVEL = -1;

        /// <summary>
        /// Count of unlocked levels, saved under the OpenLevels key; LevelComplete never lowers it.
        /// </summary>
        public static int Open_Levels = 1;

        public static int CURRENT_STAGE;

        private static bool lite;

        private  static Transform level;
        public static bool LoadLevel(int level)
        {
            // In lite mode only indexes 0 to 9 load; refused or negative indexes return false and
            // keep the current level.
            if (lite && level > 9)
            {
                return false;
            }
            if (level >= 0)
            {
                if (LevelController.level != null)
                {
                    MonoBehaviour.Destroy(LevelController.level.gameObject);
                }
                LevelController.level = (Transform)MonoBehaviour.Instantiate(
                    MyHippoLevelsResources.Resources[CURRENT_STAGE][level].Object, Vector3.zero, Quaternion.identity);
                CURRENT_LEVEL = level;
                return true;
            }
            return false;
        }
        public static void Reset()
        {
            if (CURRENT_LEVEL >= 0)
            {
                if (level != null)
                {
                    MonoBehaviour.Destroy(level.gameObject);
                }
                level = (Transform)MonoBehaviour.Instantiate(
                    MyHippoLevelsResources.Resources[CURRENT_STAGE][CURRENT_LEVEL].Object, Vector3.zero, Quaternion.identity);
            }
        }
        public static void Win()
        {
            // Indexes 0 to 20 form a stage, so a win on 20 ends the stage.
            if (CURRENT_LEVEL + 1 < LEVELS_PER_STAGE)
            {
                // At the tenth level in the free edition this returns to the chooser instead of
                // loading the next level.
                if (Main.Lite && CURRENT_LEVEL == 9)
                {
                    Back();
                   Main.ChooseLevel();
                    return;
                }
                LoadLevel(CURRENT_LEVEL + 1);
            }
            else
            {
                Back();
                // Clamped to OPEN_STAGES, so a win at the end of stage 4 stays on stage 4.
                CURRENT_STAGE = Mathf.Min(CURRENT_STAGE + 1, OPEN_STAGES);
                MyHippoLevelsResources.Resources[CURRENT_STAGE].Destroy();
               Main.ChooseLevel();
            }
        }
        public static void LevelComplete()
        {
            int openLevelsBefore = Open_Levels;
            // Unlocks the level after the current one as a one-based overall count: if
            // ButtonsCount held 7 and 3, finishing index 4 of stage 1 gives 4+2+1*21 = 27, then
            // capped at 10 (lite) or 84.
            Open_Levels = Mathf.Max(Mathf.Min(CURRENT_LEVEL+2+CURRENT_STAGE*LevelChooser.ButtonsCount[0]*LevelChooser.ButtonsCount[1], (lite) ? LITE_LEVEL_COUNT : FULL_LEVEL_COUNT),Open_Levels);
            // Writes to PlayerPrefs only when the count changed.
            if (openLevelsBefore != Open_Levels)
            {
                PlayerPrefs.SetInt("OpenLevels", Open_Levels);
            }
        }
        public static int LevelsInStage(int stage)
        {
            return LEVELS_PER_STAGE;
        }
        public static bool NextStage()
        {
            // On the last stage index (STAGES - 1 = 4) this returns false without moving.
            if (CURRENT_STAGE != CountOfStages - 1)
            {
                CURRENT_STAGE++;
                return true;
            }
            else
            {
                return false;
            }
        }
        public static void PrevStage()
        {
            // Stops at stage 0.
            CURRENT_STAGE = Mathf.Max(0,CURRENT_STAGE - 1);
        }
        public static bool CanBeNextStage()
        {
            if (CURRENT_STAGE == CountOfStages - 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public static int Get_MaxLevelsForVersion
        {
            get
            {
                return (lite) ? LITE_LEVEL_COUNT : FULL_LEVEL_COUNT;
            }
        }
        public static int LevelCount
        {
            get
            {
                return Open_Levels;
            }
        }
        public static void Back()
        {
            if (level != null)
            {
               MonoBehaviour.Destroy(level.gameObject);
            }
            // Clearing the reference keeps later LoadLevel or Back calls from destroying it again.
            level = null;
           CURRENT_LEVEL = -1;
        }
        public static int CountOfStages
        {
            get
            {
                return STAGES;
            }
        }

        public static int NotBlockedStages
        {
            get
            {
                return OPEN_STAGES;
            }
        }

        public static bool Lite
        {
            get
            {
                return lite;
            }
            set
            {
                lite = value;
            }
        }
        public static Transform CURRENT_LEVEL_TRANSFORM
        {
            get
            {
                return level;
            }
        }
    }
}
