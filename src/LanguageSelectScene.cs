/*
 * Sets the language to English, then shows the language picker with UI input and a visible cursor,
 * and listens for LocalizationHelper's language-changed event. When a language is chosen it plays
 * a confirm sound, turns input off, and hides the cursor and the picker. It then unsubscribes,
 * requests the title scene and saves the choice to the saved settings. SplashScene routes here
 * whenever saved settings are missing or hold an empty language, so saving a language is what
 * keeps this scene from showing again.
 */
using UnityEngine;
using CatQuest.Data;

/// <summary>
/// 言語の選択シーンを扱うスクリプト。
/// タイトルシーン終了後の初回起動時に表示される
/// </summary>
public class LanguageSelectScene : MonoBehaviour
{
    [SerializeField]　LanguageSelectViewController languageSelectViewController;

    [SerializeField, Header("[ Go to Title ]")] SceneData titleSceneData;
    [SerializeField] CameraTransitionData transitionData;

    /// <summary>
    /// コンポーネントのキャッシュに使用する InputContext
    /// </summary>
    InputContext inputContext;

    /// <summary>
    /// コンポーネントのキャッシュに使用する FrameworkContext
    /// </summary>
    FrameworkContext frameworkContext;

    void Awake()
    {
        inputContext = Contexts.sharedInstance.input;
        frameworkContext = Contexts.sharedInstance.framework;
    }

    /// <summary>
    /// 初期化を行う
    /// </summary>
    void Start()
    {
        // 英語に戻しておく
        I2.Loc.LocalizationManager.CurrentLanguage = "English";

        ShowLanguageSelect();
    }

    /// <summary>
    /// 言語選択を表示する
    /// </summary>
    void ShowLanguageSelect()
    {
        // Subscribed here and removed in OnLanguageChanged, so only the first language change
        // after showing leads to a scene change.
        LocalizationHelper.OnLanguageChanged += OnLanguageChanged;

        // カーソルを表示しつつ、クリック操作、リターンキー決定を有効にする
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        inputContext.ShowCursor();

        // 言語選択画面を表示する。
        languageSelectViewController.Show();
    }

    /// <summary>
    /// 言語選択が決定された時に、セーブデータへ永続化し、タイトルシーンに行く
    /// </summary>
    /// <param name="language">選択された言語</param>
    void OnLanguageChanged(string language)
    {
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.controllerPromptSettings.assignmentSuccessSFX);

        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.None);

        inputContext.HideCursor();

        languageSelectViewController.Hide();

        LocalizationHelper.OnLanguageChanged -= OnLanguageChanged;

        // タイトルシーンへ
        frameworkContext.CreateSceneCommand(SceneCommand.Change, titleSceneData, transitionData);

        // The language is stored as the event passed it. SplashScene only tests this value for
        // null or empty.
        frameworkContext.savedSettings.value.language = language;

        frameworkContext.savedSettings.value.Save();


    }
}
