// Stand-in for the Unity engine's UI (UnityEngine.UI): the graphics keep their values, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI;

/// <summary>
/// Image, Text and Button only hold values; onClick.Invoke calls listeners in the order added.
/// </summary>
public class Image : Behaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public Sprite sprite;
    public Sprite overrideSprite;
    public float fillAmount = 1;
}

public class Text : Behaviour
{
    public string text = string.Empty;
    public Color color = new Color(1, 1, 1, 1);
}

public class Button : Behaviour
{
    public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

    public class ButtonClickedEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (Action call in listeners.ToArray())
                call();
        }
    }
}
