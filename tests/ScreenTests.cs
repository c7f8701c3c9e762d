using System;
using System.Collections.Generic;
using Extensions.ExScreen;
using Extensions.MYGUI;
using UnityEngine;
using Xunit;

/// <summary>The screen formats and the layout that every window rests on.</summary>
public class ScreenTests
{
    /// <summary>The format and resolution for a screen: the formats as Main registers them, defined as Window does.</summary>
    private static KeyValuePair<ScreenFormat, Ex_Resolution> Define(int width, int height)
    {
        Host.SetScreen(width, height);
        ResolutionsKeeper<ScreenFormat> keeper = ResolutionsKeeper<ScreenFormat>.GetObject;
        keeper.AddResolutions(ScreenResolutions.GetResolutions(new ScreenFormat[] {
            ScreenFormat._480_320, ScreenFormat._800_480, ScreenFormat._1024_600, ScreenFormat._1280_800 }));
        return new ScreenResolutionDefiner<ScreenFormat>(keeper.GetListOfResolutios_Name, keeper.GetListOfResolutions).Resolution;
    }

    private static double[] Numbers(params float[] values)
    {
        return Array.ConvertAll(values, value => Math.Round((double)value, 3));
    }

    /// <summary>A GUITexture's left edge and bottom in viewport units, its size in pixelInset, for a rectangle in GUI coordinates.</summary>
    private static void AssertPlaced(Rect expected, GUITexture texture)
    {
        Assert.Equal(Numbers(expected.x / Screen.width, (Screen.height - expected.yMax) / Screen.height, 0f, 0f, expected.width, expected.height),
            Numbers(texture.transform.position.x, texture.transform.position.y, texture.pixelInset.x, texture.pixelInset.y, texture.pixelInset.width, texture.pixelInset.height));
    }

    [Theory]
    [InlineData(960, 640, "_480_320", 960, 640, 2f)]
    [InlineData(800, 480, "_800_480", 800, 480, 1f)]
    [InlineData(1024, 768, "_480_320", 1024, 683, 1024f / 480f)]
    public void DefinerPicksTheFormatOfTheScreensShapeScaledEvenlyToFitIt(int width, int height, string format, int areaWidth, int areaHeight, float scale)
    {
        if (World.Isolate(this, new object[] { width, height, format, areaWidth, areaHeight, scale })) return;
        KeyValuePair<ScreenFormat, Ex_Resolution> defined = Define(width, height);
        Ex_Resolution resolution = defined.Value;
        Assert.Equal(format, defined.Key.ToString());
        Assert.Equal(new[] { areaWidth, areaHeight, width }, new[] { resolution.Width, resolution.Height, resolution.RealWidth });
        Assert.Equal(Numbers(scale, scale, 1f / scale, 1f / scale), Numbers(resolution.Scale.x, resolution.Scale.y, resolution.BackScale.x, resolution.BackScale.y));
    }

    /// <summary>
    /// A 200x100 element on a 960x640 screen (480x320 at scale 2), padded in design pixels; it lands on
    /// (x, y, width, height) in GUI coordinates. A button at (10, 20, 30, 40) of its pixels lands on the
    /// same place in a mode and as a GUITexture placed on that rectangle (Main's sound-off overlay).
    /// </summary>
    [Theory]
    [InlineData("None", "Left_Top", 0f, 0f, 0f, 0f, 0f, 0f, 400f, 200f)]
    [InlineData("None", "Center_Center", 0f, 0f, 0f, 0f, 280f, 220f, 400f, 200f)]
    [InlineData("StretchToFill", "Left_Top", 0f, 0f, 0f, 0f, 0f, 0f, 960f, 640f)]
    [InlineData("ScaleDown", "Center_Center", 150f, 150f, 0f, 0f, 300f, 230f, 360f, 180f)]
    [InlineData("ScaleToFit", "Center_Center", 0f, 30f, 0f, 70f, 0f, 25f, 900f, 450f)]
    public void ScalerPlacesATextureAndAModesButtons(string scaleMode, string alignment, float left, float right, float top, float bottom, float x, float y, float width, float height)
    {
        if (World.Isolate(this, new object[] { scaleMode, alignment, left, right, top, bottom, x, y, width, height })) return;
        Scaler scaler = new Scaler(new ButtonSize(200f, 100f), Define(960, 640).Value)
        {
            scaleMode = (Scaler.ScaleMode)Enum.Parse(typeof(Scaler.ScaleMode), scaleMode),
            aligment = (Scaler.Aligment)Enum.Parse(typeof(Scaler.Aligment), alignment),
            padding = new Scaler.Padding(left, right, top, bottom)
        };
        GUITexture element = new GameObject("Element").AddComponent<GUITexture>();
        scaler.Resize(ref element);
        AssertPlaced(new Rect(x, y, width, height), element);

        Rect button = new Rect(10f, 20f, 30f, 40f);
        Rect expected = new Rect(x + button.x * width / 200f, y + button.y * height / 100f, button.width * width / 200f, button.height * height / 100f);
        IGUIMode mode = new SimpleMode<ScreenFormat>(new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._All,
            new IBunch[] { new ButtonOneBunch(button, new ButtonAction(index => { })) }));
        scaler.Resize(ref mode);
        Rect moved = ((ButtonOneBunch)((SimpleMode<ScreenFormat>)mode).GetBunches(ScreenFormat._All)[0]).Button;
        Assert.Equal(Numbers(expected.x, expected.y, expected.width, expected.height), Numbers(moved.x, moved.y, moved.width, moved.height));
        GUITexture overlay = new GameObject("Overlay").AddComponent<GUITexture>();
        scaler.Resize(ref overlay, button);
        AssertPlaced(expected, overlay);
    }

    [Fact]
    public void NegativePaddingOfThePanelsWidthPutsThePausePanelJustOffTheLeftEdge()
    {
        if (World.Isolate(this)) return;
        // As PauseMenu lays out its 210-pixel-wide panel (210x800) at 960x640, to slide it in from the left.
        Scaler scaler = new Scaler(new ButtonSize(210f, 800f), Define(960, 640).Value) { scaleMode = Scaler.ScaleMode.ScaleToFit };
        scaler.padding = new Scaler.Padding(-scaler.PaddingResize(210f));
        GUITexture panel = new GameObject("GameMenu").AddComponent<GUITexture>();
        scaler.Resize(ref panel);
        AssertPlaced(new Rect(-168f, 0f, 168f, 640f), panel);
    }
}
