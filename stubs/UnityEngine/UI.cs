// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): Text, Image and Button, with
// no drawing. Clicks come from the host.
using System;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Text : EventSystems.UIBehaviour
    {
        public string text = "";
    }

    public class Image : EventSystems.UIBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : EventSystems.UIBehaviour
    {
        public class ButtonClickedEvent
        {
            event Action calls;
            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
