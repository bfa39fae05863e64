/*
 * Sends short rumble pulses to a Rewired player's controllers at light or medium strength and
 * duration. Callers can name the player by Rewired id, by PlayerCharacter or by Owner.
 * PlayerCharacter and Owner are resolved to id 0 or 1 from the shared game state's mode and
 * isPlayer1Cat flag. Nothing rumbles when saved settings exist with rumble turned off. Otherwise
 * each joystick assigned to the player gets its own coroutine.
 */
using System.Collections;
using Entitas;
using Rewired;
using UnityEngine;

/// <summary>
/// Controls logic for vibrating controller. Automatically retrieves the ID for the last accepted
/// player input.
/// </summary>
public class VibrationController : SingletonMonoBehaviour<VibrationController>
{
	private const float lightLevel = 0.1f;
	private const float lightDuration = 0.1f;

	private const float mediumLevel = 0.15f;
	private const float mediumDuration = 0.15f;

	/// <summary>
	/// Single player always maps to id 0. Otherwise the cat goes to id 0 only when isPlayer1Cat is
	/// true; if it is false, the cat is id 1 and the other owner is id 0.
	/// </summary>
	private int GetPlayerId(Owner owner)
	{
		int playerId = 0;
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
		{
			playerId = 0;
		}
		else if (owner == Owner.Cat)
		{
			playerId = Contexts.sharedInstance.gameState.isPlayer1Cat ? 0 : 1;
		}
		else
		{
			playerId = Contexts.sharedInstance.gameState.isPlayer1Cat ? 1 : 0;
		}

		return playerId;
	}
	
	private int GetPlayerId(PlayerCharacter character)
	{
		int playerId = 0;
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
		{
			playerId = 0;
		}
		else if (character == PlayerCharacter.Cat)
		{
			playerId = Contexts.sharedInstance.gameState.isPlayer1Cat ? 0 : 1;
		}
		else
		{
			playerId = Contexts.sharedInstance.gameState.isPlayer1Cat ? 1 : 0;
		}

		return playerId;
	}
	
	private void Rumble(Player player, float level, float duration)
	{
        // Without saved settings rumble stays on; only a saved rumble value of false turns it off.
        if (Contexts.sharedInstance.framework.hasSavedSettings && !Contexts.sharedInstance.framework.savedSettings.value.rumble)
		{
			return;
		}

		foreach (Joystick joystick in player.controllers.Joysticks)
		{
			StartCoroutine(RumbleCoroutine(joystick, level, duration));
		}
	}
	
    public void LightRumble(int playerId)
	{
		Player player = ReInput.players.GetPlayer(playerId);
        // Players not marked as playing are skipped without any rumble.
        if (player.isPlaying)
        {
            Rumble(player, lightLevel, lightDuration);
        }
	}
	
    public void MediumRumble(int playerId)
	{
		Player player = ReInput.players.GetPlayer(playerId);
        if (player.isPlaying)
        {
            Rumble(player, mediumLevel, mediumDuration);
        }
	}

    public void LightRumble(PlayerCharacter playerCharacter)
    {
        int playerId = GetPlayerId(playerCharacter);
        LightRumble(playerId);
    }
    
    public void MediumRumble(PlayerCharacter playerCharacter)
    {
        int playerId = GetPlayerId(playerCharacter);
        MediumRumble(playerId);
    }

    public void LightRumble(Owner owner)
    {
        int playerId = GetPlayerId(owner);
        LightRumble(playerId);
    }

    public void MediumRumble(Owner owner)
    {
        int playerId = GetPlayerId(owner);
        MediumRumble(playerId);
    }

	private IEnumerator RumbleCoroutine(Joystick joystick, float level, float duration)
	{
		// Waits until the end of the frame before touching the motors.
		yield return new WaitForEndOfFrame();
		
		if (joystick.supportsVibration)
		{
			// Joysticks with two or more motors get the same level on two motors. A single-motor
			// joystick gets one call for its first motor. Joysticks without vibration support or
			// without motors are skipped.
			if (joystick.vibrationMotorCount > 1)
			{
				joystick.SetVibration(level, level, duration, duration);
			}
			else if (joystick.vibrationMotorCount > 0)
			{
				joystick.SetVibration(0, level, duration);
			}
		}
		
		yield return null;
	}
}
