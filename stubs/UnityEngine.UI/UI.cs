// Stand-in for the Unity engine's UI module (UnityEngine.UI): texts, images, buttons and the grid
// layout, holding their values only; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public enum TextAnchor
    {
        UpperCenter = 1,
        MiddleCenter = 4
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        private string m_Text = "";
        public TextAnchor alignment;

        /// <summary>Null is kept as "", as Unity's Text does.</summary>
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float m_FillAmount = 1f;

        /// <summary>Kept within 0..1, as Unity's Image does.</summary>
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        /// <summary>Listeners on an engine object follow Instantiate to the copy, as persistent ones do in Unity.</summary>
        [Serializable]
        public class ButtonClickedEvent
        {
            private List<Action> calls = new List<Action>();

            public void AddListener(Action call) { calls.Add(call); }

            public void Invoke()
            {
                foreach (var call in calls.ToArray())
                    call();
            }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
