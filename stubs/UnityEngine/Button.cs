// A stand-in for Unity's UI button: the host clicks it, and its listeners are called in turn.
using System;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call)
            {
                listeners += call;
            }

            public void Invoke()
            {
                listeners?.Invoke();
            }
        }
    }
}
