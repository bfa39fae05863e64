/*
 * Quest definition stored as a database entry, with a title and its localization term,
 * prerequisite quests, a required level, and gold and exp amounts. The inspector hides isMainQuest
 * while isSideQuest is set and the other way round, and hides nextQuest for side quests. The flags
 * and links stay serialized while hidden.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using UnityEngine;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Quests/NewQuestID", menuName = "CatQuest/Data/Quests/QuestID")]
        public class QuestID : BaseDatabaseEntry {

                public string   title;
                [Header( "[ Localization ]" )]
                [PropertyOrder(1000)]
                public string   titleTerm;
                public QuestID[]        prerequisites;
                [HideIf("isSideQuest")]
                public bool           isMainQuest;
                [HideIf("isMainQuest")]
                public bool             isSideQuest;
                public int              requiredLevel;
                public int              gold;
                public int              exp;
                [HideIf("isSideQuest")]
                public QuestID          nextQuest;
        }
}
