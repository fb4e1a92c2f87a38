// Stand-in for Control Freak 2 (ControlFreak2.CF2Input): the touch-control input layer; here it
// reads the engine's keyboard input.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Input.GetKeyDown(key);
        }
    }
}
