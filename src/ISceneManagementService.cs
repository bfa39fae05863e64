using System;

/// <summary>
/// Loads scenes onto a stack; done runs when the new top scene is active.
/// </summary>
public interface ISceneManagementService
{
    void PushScene(string sceneName, Action done);
    void PopScene(Action done = null);
    void ChangeScene(string sceneName, Action done);
}
