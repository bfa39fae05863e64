/*
 * Shows the current gold value. Initialize caches the game-state context, registers as a gold
 * listener and draws once; each gold notification redraws from the context, and TearDown
 * unregisters. Initialize must run before any redraw, because UpdateView reads the cached context.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class GoldCounter : MonoBehaviour, IGoldListener
{
    public CanvasGroup canvasGroup;
    [SerializeField]
    private StatIconText goldIconText;
    private GameStateContext gameStateContext;

    public void Initialize()
    {
        gameStateContext = Contexts.sharedInstance.gameState;
        gameStateContext.goldEntity.AddGoldListener(this);
        UpdateView();
    }

    public void TearDown()
    {
        gameStateContext = Contexts.sharedInstance.gameState;
        gameStateContext.goldEntity.RemoveGoldListener(this, true);
    }

    private void UpdateView()
    {
        goldIconText.SetText(gameStateContext.gold.value.ToString());
    }

    void IGoldListener.OnGold(GameStateEntity entity, int value)
    {
        UpdateView();
    }
    
}
