using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>The new game, load, save and settings jobs: the overworld reached from the title.</summary>
internal sealed partial class GameFixture
{
    /// <summary>
    /// Boots into the title (BootFixture's title scene, and the intro scene that New Game goes to)
    /// instead of the overworld, and opens its game menu; Wake follows once the player has chosen.
    /// </summary>
    public GameFixture StartAtTitle()
    {
        Boot.AddTitleScene();
        Boot.SceneContent["Intro"] = () =>
        {
            var root = BootFixture.Child(null, "Intro");
            root.SetActive(false);
            var intro = root.AddComponent<IntroCutscene>();
            BootFixture.Set(intro, "overworldSceneData", Boot.Overworld);
            BootFixture.Set(intro, "overworldTransitionData", Boot.Transition);
            var consoleSkipHint = BootFixture.Child(root, "ConsoleSkipHint").AddComponent<CanvasGroup>();
            BootFixture.Wired(BootFixture.Child(consoleSkipHint.gameObject, "ButtonHint").AddComponent<ButtonHint>());
            BootFixture.Set(intro, "consoleSkipHint", consoleSkipHint);
            BootFixture.Wired(intro);
            root.SetActive(true);
        };
        Launch(BootFixture.Scene("Title"));
        if (!BootFixture.RunUntil(() => BootFixture.Shown("Title")))
            throw new System.InvalidOperationException("the title was not shown: " + string.Join("\n", BootFixture.Exceptions));
        Boot.OpenGameMenu();
        return this;
    }

    /// <summary>The first quest's start state as the editor makes it, holding the actions.</summary>
    public void FirstQuestStartsWith(params FsmStateAction[] actions)
    {
        SceneObjects.Add(scene => Graph(FirstQuestMachine, State("Start", actions)));
    }
}
