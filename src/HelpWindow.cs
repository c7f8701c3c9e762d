using UnityEngine;
using Extensions.Resources.Textures;
using Extensions.Windows;

/// <summary>
/// The help pages, one at a time over the screen. Each show starts at the first page; a tap shows the
/// next, and a tap on the last hides the window.
/// </summary>
public class HelpWindow : Window
{
    private IScreenIndexableTexture[] textures;
    private GUITexture page;
    private int current;

    public HelpWindow()
        : base(new Extensions.MYGUI.ButtonSize(RESOLUTION.Width, RESOLUTION.Height), RESOLUTION)
    {
        OnShow += HelpWindow_OnShow;
        OnHide += HelpWindow_OnHide;
    }

    public IScreenIndexableTexture[] Textures
    {
        get { return textures; }
        set { textures = value; }
    }

    private void HelpWindow_OnShow()
    {
        if (page == null)
            page = CreateGUITexture("HelpPage", new Vector3(0f, 1f, 0f));
        current = 0;
        Resize();
        page.enabled = true;
    }

    private void HelpWindow_OnHide()
    {
        page.enabled = false;
    }

    public override void OnGUI()
    {
        if (GUI.Button(new Rect(0f, 0f, Screen.width, Screen.height), string.Empty, GUIStyle.none))
        {
            Main.Player.PlaySound(SourceType.ClickSource, ClipType.ButtonClick);
            if (++current < textures.Length)
                Resize();
            else
                Hide();
        }
    }

    /// <summary>
    /// Shows the current page in the current screen format.
    /// </summary>
    public override void Resize()
    {
        if (page == null)
            return;
        page.texture = textures[current][SCREEEN_FORMAT].Texture;
        scaler.ChangeSize(textures[current][SCREEEN_FORMAT].Size, RESOLUTION);
        scaler.Resize(ref page);
    }
}
