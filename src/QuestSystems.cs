/*
 * Groups the quest logic and quest event systems into one feature; the two view features contain
 * no systems.
 */
using UnityEngine;

public class QuestSystems : Feature {
	public QuestSystems(Contexts contexts) {
		Add(new QuestLogicSystems(contexts));
		Add(new QuestEventSystems(contexts));
	}
}

public class QuestViewSystems : Feature {
	public QuestViewSystems(Contexts contexts) {
	}
}

public class QuestViewControllerSystems : Feature {
	public QuestViewControllerSystems(Contexts contexts) {
	}
}
