// Stand-in for ControlFreak2 (a touch-input asset): the touch button is a component, nothing more.
using UnityEngine;

namespace ControlFreak2
{
    public class TouchButton : MonoBehaviour { }
}
