// Stand-in for Rewired's InputManager component (Rewired input manager), which the Rewired Input
// Manager prefab carries and Bootstrap instantiates: as it wakes, Rewired starts with the input
// configuration it holds (ReInput.Configure); each frame it runs Rewired's update (ReInput.Update).
using Rewired.Data;
using UnityEngine;

namespace Rewired
{
    public sealed class InputManager : MonoBehaviour
    {
        public UserData userData;

        void Awake()
        {
            ReInput.Configure(userData);
        }

        void Update()
        {
            ReInput.Update();
        }
    }
}
