/*
 * Pushes the trial setup into the PlayMaker FSM on the same GameObject: the wave count taken from
 * waveObjects, the current wave set to 1, and the reward chest key. GetWaveObject maps 1-based
 * wave numbers onto the array.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using HutongGames.PlayMaker;
using CatQuest.Data;

[RequireComponent(typeof(PlayMakerFSM))]
public class TrialController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] waveObjects;
    [SerializeField]
    private KeyID rewardChestKeyID;

    [HeaderAttribute("Debug Information")]
    [ReadOnly, ShowInInspector]
    private int numberOfWaves;

    // playmaker variables for controlling the trial wave logic
    private FsmInt currentWaveVariable;
    private FsmInt numberOfWavesVariable;
    private FsmObject rewardChestKeyIDVariable;


    public void StartTrial()
    {
        PlayMakerFSM playmakerFSM = GetComponent<PlayMakerFSM>();

        // initialise playmaker variables
        currentWaveVariable = playmakerFSM.FsmVariables.FindFsmInt("CurrentWave");
        // The FSM must define int variables named CurrentWave and NumberOfWaves and an object
        // variable named RewardChestKeyID.
        numberOfWavesVariable = playmakerFSM.FsmVariables.FindFsmInt("NumberOfWaves");

        numberOfWavesVariable.Value = numberOfWaves = waveObjects.Length;
        // Waves are counted from 1, matching GetWaveObject.
        currentWaveVariable.Value = 1;

        rewardChestKeyIDVariable = playmakerFSM.FsmVariables.FindFsmObject("RewardChestKeyID");
        rewardChestKeyIDVariable.Value = rewardChestKeyID;
    }

    public GameObject GetWaveObject(int waveNumber)
    {
        // Wave 1 maps to index 0; a wave number of 0 or above the wave count throws.
        return waveObjects[waveNumber- 1];
    }

    public void EndTrial()
    {
    }

}
