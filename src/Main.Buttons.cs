/*
 * Lays out the start screen's buttons and holds the pause button's action object. The layout is a
 * table with one entry per screen format, each listing six hit rectangles in that format's own
 * pixel units, and every rectangle routes to ButtonStartScreenClick in Main.cs. The rectangles
 * keep the same order in every format, so a position means the same button everywhere. Awake
 * places the sound-off overlay on position 2, which matches the sound toggle in case 2 of
 * ButtonStartScreenClick.
 */
using System.Collections.Generic;

using UnityEngine;

using Extensions;
using Extensions.MYGUI;
using Extensions.ExScreen;

public partial class Main
{
	/// <summary>
	/// Read by GameWindow_OnShow to hide the 3G house effect when the level is restarted or left.
	/// </summary>
	public static bool EffectsOff = false;
	#region StartScreen
	/// <summary>
	/// This initializer comes earlier in this file than startMenuMode, so static initialization has
	/// already set it when the layout below captures it. Moving it below startMenuMode would hand
	/// every ButtonBunch a null action.
	/// </summary>
	private static readonly IButtonAction ButtonStartScreenClickAction = new ButtonAction(ButtonStartScreenClick);
	/// <summary>
	/// Position 0 is the wide play button and the other five are square icons along the bottom
	/// edge. The icons are 91 units in both the 1024x600 and 1280x800 formats.
	/// </summary>
	private static readonly GUIMode startMenuMode = new SimpleMode<ScreenFormat>(
		new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._480_320,  new IBunch[] {
			new ButtonBunch(
				new Rect[] {
					new Rect(154.0f, 211.5f, 172.5f, 53.0f), //play
					new Rect(10.5f, 267.0f, 45.5f, 45.5f),
					new Rect(424.0f, 268.0f, 45.5f, 45.5f),
					new Rect(217.5f, 268.0f, 45.5f, 45.5f),
					new Rect(62.5f, 268.0f, 45.5f, 45.5f),
					new Rect(372.5f, 268.0f, 45.5f, 45.5f) //twitter
				}, 
				ButtonStartScreenClickAction)}),
		new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._800_480,  new IBunch[] {
			new ButtonBunch(
				new Rect[] {
					new Rect(281.0f, 316.0f, 255.0f, 75.0f),
					new Rect(24.0f, 402.0f, 63.0f, 63.0f),
					new Rect(713.0f, 402.0f, 63.0f, 63.0f),
					new Rect(369.0f, 402.0f, 63.0f, 63.0f),
					new Rect(195.0f, 402.0f, 63.0f, 63.0f),
					new Rect(541.0f, 402.0f, 63.0f, 63.0f)
				}, 
				ButtonStartScreenClickAction)}),
		new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._1024_600,  new IBunch[] {
			new ButtonBunch(
				new Rect[] {
					new Rect(369.0f, 389.0f, 290.0f, 88.0f),
					new Rect(26.0f, 494.0f, 91.0f, 91.0f),
					new Rect(909.0f, 493.0f, 91.0f, 91.0f),
					new Rect(467.0f, 494.0f, 91.0f, 91.0f),
					new Rect(157.0f, 494.0f, 91.0f, 91.0f),
					new Rect(777.0f, 494.0f, 91.0f, 91.0f)
				}, 
				ButtonStartScreenClickAction)}),
		new KeyValuePair<ScreenFormat, IBunch[]>(ScreenFormat._1280_800,  new IBunch[] {
			new ButtonBunch(
				new Rect[] {
					new Rect(464.0f, 519.0f, 358.0f, 107.0f),
					new Rect(62.0f, 670.0f, 91.0f, 91.0f),
					new Rect(1126.0f, 669.0f, 91.0f, 91.0f),
					new Rect(595.0f, 670.0f, 91.0f, 91.0f),
					new Rect(193.0f, 670.0f, 91.0f, 91.0f),
					new Rect(994.0f, 670.0f, 91.0f, 91.0f)
				}, 
				ButtonStartScreenClickAction)}));
	#endregion

	#region GameMenu
	/// <summary>
	/// Main's instance field gameMenuPauseMode and GameWindow_OnUpdate both use this. As a static
	/// field, it is initialized before any Main instance is built.
	/// </summary>
	private static readonly IButtonAction ButtonGameMenuPauseAction = new ButtonAction(ButtonGameMenuPause);
	#endregion
}
