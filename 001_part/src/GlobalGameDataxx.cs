/*
 * Unity component that holds a translucent colour for the scene view and opens a fixed store page;
 * Main does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public partial class GlobalGameDataxx : MonoBehaviour
{
    public Color sceneViewDisplayColor;
    /// <summary>
    /// Sets a mostly green colour at half alpha.
    /// </summary>
    public GlobalGameDataxx() => sceneViewDisplayColor = new Color(0.2f, 0.74f, 0.27f, 0.5f);
    public virtual void GoToStore() => Application.OpenURL("http://phobos.apple.com/pl/app/iquarium/id327568470?mt=8");
    public virtual void Main()
    {
    }
}
