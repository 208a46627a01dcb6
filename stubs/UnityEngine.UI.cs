// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEngine.Events, so that the game's code runs here
// without Unity. A button's onClick is invoked by whoever delivers the tap; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic { }
    public class Text : Graphic { }
    public class GraphicRaycaster : Component { }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => mListeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in mListeners.ToArray()) call();
        }
    }
}
