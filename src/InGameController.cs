/*
 * Component holding a private Rewired Player field and no behaviour.
 */
using UnityEngine;
using Rewired;

public class InGameController : MonoBehaviour
{
    private Player m_player;
}
