// Stand-in for Unity's UI (UnityEngine.UI): a text, a picture and a button with the click that the scene wires.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite overrideSprite;
    }

    public class Button : Component
    {
        /// <summary>
        /// A plain Action here, unlike Unity's onClick event with listeners.
        /// </summary>
        public Action onClick;
    }
}
