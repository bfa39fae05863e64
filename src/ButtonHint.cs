/*
 * Picks and shows the on-screen input hint for one Rewired action, choosing between a keyboard or
 * mouse hint (pcHint) and a gamepad glyph (gamepadHint). UpdateView starts from the player's most
 * recently used controller and UpdateViewBindings always starts from the keyboard; both hide
 * everything on touch input, when hints are disabled in the game config, or after Hide, and
 * otherwise hand off to ShowGlyphHelp. ShowGlyphHelp either asks the glyph asset for a platform
 * glyph on console-type platforms or searches the player's controller maps for a binding of the
 * action. UpdateViewListening and UpdateViewProhibitedKey drive pcHint directly with the empty-key
 * and inaccessible-key sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;
using DG.Tweening;

/// <summary>
/// Shows a keyboard, mouse or gamepad glyph for one Rewired action, hiding both hints on touch
/// input or when disabled.
/// </summary>
public class ButtonHint : MonoBehaviour
{
    // Rewired ids to read from
  [ActionIdProperty(typeof(RewiredConsts.Player))]
  [SerializeField]
  private int playerId = 0;
  [ActionIdProperty(typeof(RewiredConsts.Action))]
  [SerializeField]
  private int actionId;

  [SerializeField]
  ButtonHintPC pcHint;
  [SerializeField]
  ButtonHintGamepad gamepadHint;

  [SerializeField]
  bool useButtonAEM = false;

  /// <summary>
  /// When true, keyboard hints for any action whose descriptive name contains "Move" show the
  /// single WASD sprite instead of one key.
  /// </summary>
  public bool _isInstructions = false;

  /// <summary>
  /// Set by Show and Hide and checked by both update paths, so a hidden hint stays hidden through
  /// later refreshes until Show is called.
  /// </summary>
  bool isHidden;

  /// <summary>
  /// Only stores the ids; nothing is redrawn until Show or an update method runs.
  /// </summary>
  public void SetValues(int playerId, int actionId, bool isInstructions = false) {
    this.playerId = playerId;
    this.actionId = actionId;

    _isInstructions = isInstructions;
  }

  public void Show() {
    isHidden = false;
    UpdateView();
  }

  public void Hide() {
    isHidden = true;
    UpdateView();
  }

  /// <summary>
  /// Shows the empty-key sprite on the keyboard hint without checking isHidden or the input type.
  /// </summary>
  public void UpdateViewListening() {
    pcHint.Hide();
    pcHint.SetData(SingletonScriptableObject<CatQuest.Data.ControllerGlyphs>.Instance.keySpriteEmpty, true);
    pcHint.Show();
  }

  /// <summary>
  /// Flashes the inaccessible-key sprite on unscaled time: the fade-in runs from 0 to 0.2 s and the
  /// fade-out, delayed by 0.6 s, from 0.6 to 0.8 s.
  /// </summary>
  public void UpdateViewProhibitedKey(Action onCompleteCallback) {
    pcHint.Hide();

    var sprite = SingletonScriptableObject<CatQuest.Data.ControllerGlyphs>.Instance.keyInaccessibleSprite;

    pcHint.SetData(sprite, false);

    pcHint.image.DOFade(1f, 0.2f).SetUpdate(true);
    // Once faded out, the hint is reset to the empty-key sprite and snapped back to full opacity
    // with a zero-length fade so it is visible, and only then is the callback invoked; the
    // callback is called without a null check, so callers must pass one.
    pcHint.image.DOFade(0.0f, 0.2f).SetDelay(0.6f).SetUpdate(true).OnComplete(() => {
      pcHint.Hide();
      pcHint.SetData(
        SingletonScriptableObject<CatQuest.Data.ControllerGlyphs>.Instance.keySpriteEmpty,
        true);
      pcHint.image.DOFade(1f, 0f).SetUpdate(true);
      pcHint.Show();
      onCompleteCallback();
      onCompleteCallback = null;
    });

    pcHint.Show();
  }

  /// <summary>
  /// Shows the keyboard binding whatever device was used last; overridePlayerID replaces the player
  /// id when not -1, and isPostiveRange picks which pole of an axis action to show.
  /// </summary>
  public void UpdateViewBindings(int overridePlayerID = -1, bool isPostiveRange = true)
  {
    var inputContext = Contexts.sharedInstance.input;
    var configContext = Contexts.sharedInstance.config;

    if (inputContext.inputSystemType.value == InputSystemType.Touch ||
        configContext.gameConfig.value.disableButtonHints ||
        isHidden) 
    {
      gamepadHint.Hide();
      pcHint.Hide();
      return;
    }

    int rewiredPlayerID = Contexts.sharedInstance.gameState.IsTwoPlayerMode() ? playerId : 0;

    if (overridePlayerID != -1)
    {
      rewiredPlayerID = overridePlayerID;
    }

    Player rPlayer = ReInput.players.GetPlayer(rewiredPlayerID);
    Controller controller = rPlayer.controllers.Keyboard;
    // The mouse is passed along so that a mouse binding of the action, when present, replaces the
    // keyboard one.
    Controller mouse = rPlayer.controllers.hasMouse ? rPlayer.controllers.Mouse : null;
    InputAction axis = ReInput.mapping.GetAction(actionId);

    if (axis != null)
    {
      ShowGlyphHelp(rPlayer, controller, axis, isPostiveRange, mouse);
    }
  }

  /// <summary>
  /// Refreshes the hint for whichever device the player used last.
  /// </summary>
  public void UpdateView(int overridePlayerID = -1, bool isPostiveRange = true)
  {
    if (isHidden) {
      gamepadHint.Hide();
      pcHint.Hide();
      return;
    }

    var inputContext = Contexts.sharedInstance.input;
    var configContext = Contexts.sharedInstance.config;

    if (inputContext.inputSystemType.value == InputSystemType.Touch ||
        configContext.gameConfig.value.disableButtonHints ||
        isHidden)
    {
      gamepadHint.Hide();
      pcHint.Hide();
      return;
    }

    // The configured id is used in two-player mode, otherwise 0, and a non -1 override beats both;
    // for example an override of 1 in single-player mode reads player 1.
    int rewiredPlayerID = Contexts.sharedInstance.gameState.IsTwoPlayerMode() ? playerId : 0;

    if (overridePlayerID != -1)
    {
      rewiredPlayerID = overridePlayerID;
    }

    Player rPlayer = ReInput.players.GetPlayer(rewiredPlayerID);
    // With no device used yet, the first joystick is tried, then the keyboard, else null, which
    // ShowGlyphHelp turns into hiding both hints; a last-used mouse is swapped for the keyboard so
    // mouse users see key hints.
    Controller controller = rPlayer.controllers.GetLastActiveController();

    if (controller == null)
    {
      if (rPlayer.controllers.joystickCount > 0)
      {
        controller = rPlayer.controllers.Joysticks[0];
      }
      else
      {
        controller = rPlayer.controllers.hasKeyboard ? rPlayer.controllers.Keyboard : null;
      }
    }
    else if (controller.type == ControllerType.Mouse)
    {
      controller = rPlayer.controllers.hasKeyboard ? rPlayer.controllers.Keyboard : null;
    }
    Controller mouse = rPlayer.controllers.hasMouse ? rPlayer.controllers.Mouse : null;
    InputAction axis = ReInput.mapping.GetAction(actionId);

    if (axis != null) { 
      ShowGlyphHelp(rPlayer, controller, axis, isPostiveRange, mouse);
    }
  }

  void ShowGlyphHelp(Player p, Controller controller, InputAction action, bool isPostiveRange, Controller mouse)
  {
    if (p == null || controller == null || action == null) {
      gamepadHint.Hide();
      pcHint.Hide();
      return;
    }
    
    // On a joystick the four UISpell actions are replaced by the UITopLeft, UITopRight,
    // UIBottomLeft and UIBottomRight actions, whose bindings are what get shown.
    if (controller.type == ControllerType.Joystick)
    {
      switch (action.descriptiveName)
      {
        case "UISpell1":
          action = ReInput.mapping.GetAction("UITopLeft");
          break;
        case "UISpell2":
          action = ReInput.mapping.GetAction("UITopRight");
          break;
        case "UISpell3":
          action = ReInput.mapping.GetAction("UIBottomLeft");
          break;
        case "UISpell4":
          action = ReInput.mapping.GetAction("UIBottomRight");
          break;
      }
    }

    Platform platform = Contexts.sharedInstance.config.platform.value;
    bool isConsoleInputType = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console;

    // These platforms, and iOS only while console input is active, take their glyph from the glyph
    // asset by platform and action id instead of searching bindings.
    bool showGlyph =
      platform == Platform.PS4 ||
      platform == Platform.Switch ||
      platform == Platform.XboxOne ||
      platform == Platform.tvOS ||
      (platform == Platform.iOS && isConsoleInputType);

    if (showGlyph)
    {
      Sprite glyph = SingletonScriptableObject<CatQuest.Data.ControllerGlyphs>.Instance.GetGlyphForPlatform(platform, action.id, controller);

      // A missing glyph returns without touching either hint, leaving whatever was shown before.
      if (glyph == null)
      {
        return;
      }

      pcHint.Hide();
      gamepadHint.SetData(glyph);
      gamepadHint.Show();
    }
    else
    {
      ActionElementMap elementMap = null;
      var elementMaps = new List<ActionElementMap>();

      // The search runs in passes that each overwrite elementMap, so later passes win and, within
      // a pass, the last matching entry wins; bindings on the other pole are skipped. For example,
      // with RightArrow and D both bound to the positive pole, the first pass picks RightArrow and
      // the second replaces it with D, so an arrow or Return is shown only when nothing else is
      // bound.
      if (p.controllers.maps.GetElementMapsWithAction(controller, action.id, false, elementMaps) > 0)
      {
        foreach (var currentElementMap in elementMaps)
        {
          bool currentIsPositive = currentElementMap.axisContribution == Pole.Positive;

          if (currentIsPositive != isPostiveRange)
            continue;

          if (
            currentElementMap.keyCode == KeyCode.UpArrow ||
            currentElementMap.keyCode == KeyCode.DownArrow ||
            currentElementMap.keyCode == KeyCode.LeftArrow ||
            currentElementMap.keyCode == KeyCode.RightArrow || 
            currentElementMap.keyCode == KeyCode.Return
          )
          {
            elementMap = currentElementMap;
          }
        }
      }

      if (p.controllers.maps.GetElementMapsWithAction(controller, action.id, false, elementMaps) > 0)
      {
        foreach (var currantElementMap in elementMaps)
        {
          bool currentIsPositive = currantElementMap.axisContribution == Pole.Positive;

          if (currentIsPositive != isPostiveRange)
            continue;

          if (
            currantElementMap.keyCode != KeyCode.UpArrow &&
            currantElementMap.keyCode != KeyCode.DownArrow &&
            currantElementMap.keyCode != KeyCode.LeftArrow &&
            currantElementMap.keyCode != KeyCode.RightArrow &&
            currantElementMap.keyCode != KeyCode.Return
          )
          {
            elementMap = currantElementMap;
          }
        }
      }

      // Mouse bindings are searched only for non-joystick controllers and override any keyboard
      // result.
      if (controller.type != ControllerType.Joystick && p.controllers.maps.GetElementMapsWithAction(mouse, action.id, false, elementMaps) > 0)
      {
        foreach (var currantElementMap in elementMaps)
        {
          bool currentIsPositive = currantElementMap.axisContribution == Pole.Positive;

          if (currentIsPositive != isPostiveRange)
            continue;

          elementMap = currantElementMap;
        }
      }

      // With no binding found, the gamepad hint is hidden and the keyboard hint is shown with an
      // empty string.
      if (elementMap == null)
      {
        gamepadHint.Hide();
        pcHint.SetData(string.Empty);
        pcHint.Show();
        return;
      }

      if (controller.type == ControllerType.Keyboard)
      {
        pcHint.Hide();
        gamepadHint.Hide();
        if (_isInstructions && (action.descriptiveName.Contains("Move")))
        {
          var sprite = SingletonScriptableObject<CatQuest.Data.ControllerGlyphs>.Instance.WASDSprite;
          pcHint.SetData(sprite, false);
        }
        else
        {
          pcHint.SetData(elementMap);
        }
        pcHint.Show();
      }

      // Joystick glyphs are looked up by hardware type, bound element and axis range; both hints
      // are already hidden, so a missing glyph leaves nothing shown.
      if (controller.type == ControllerType.Joystick)
      {
        pcHint.Hide();
        gamepadHint.Hide();
        Sprite glyph = SingletonScriptableObject<CatQuest.Data.ControllerGlyphs>.Instance.GetGlyph(
          (controller as Joystick).hardwareTypeGuid, elementMap.elementIdentifierId, elementMap.axisRange);

        if (glyph == null)
        {
          return;
        }

        gamepadHint.SetData(glyph);
        gamepadHint.Show();
      }
    }
  }
}
