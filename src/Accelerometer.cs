/*
 * Scrolls a set of background layers sideways as the device tilts. Awake fits the background to
 * the screen format, builds a curve for each layer that maps tilt to horizontal offset, and
 * registers the handlers behind the static Show, Hide and Resize calls. While the shared Move flag
 * is set, Update eases a tracked tilt value toward each accelerometer reading that differs enough
 * from it. It then places each layer by passing that eased tilt through the layer's curve. Show,
 * Hide and Resize can only be called after an instance's Awake, because the events have no
 * handlers until then.
 */
using UnityEngine;
using Extensions.UserSettings;
using Extensions.Resources.Textures;
using Extensions.ExScreen;
using Extensions.Windows;

public class Accelerometer : MonoBehaviour {

#region Event members

	public delegate void EmptyDelegate();

	/// <summary>
	/// The events are static so the static Show, Hide and Resize methods can reach the instance
	/// handlers that Awake adds.
	/// </summary>
	private static event EmptyDelegate _Hide;

	private static event EmptyDelegate _Show;

	private static event EmptyDelegate _Resize;

#endregion

#region Static methods

	public static void Show() {
		_Show();
	}

	public static void Hide() {
		_Hide();
	}

	public static void Resize() {
		_Resize();
	}

#endregion

#region Unity functions

	private void Awake() {
		VerticalPositions = new float[Bgs.Length];
		CurveBgs = new AnimationCurve[Bgs.Length];

		// Scale is the configured factor for the screen format times Attitude / RealAttitude;
		// index 2 of the same setting is the background's world Y.
		Background.localScale = new Vector3(Window.RESOLUTION.Attitude * scaleSetting[Window.SCREEEN_FORMAT][0] / Window.RESOLUTION.RealAttitude,
								Window.RESOLUTION.Attitude * scaleSetting[Window.SCREEEN_FORMAT][1] / Window.RESOLUTION.RealAttitude,
								Background.localScale.z);
		Background.position = new Vector3(Background.position.x, scaleSetting[Window.SCREEEN_FORMAT][2], Background.position.z);

		float speedBackground;
		for (int index = 0; index < Bgs.Length; index++) {
			VerticalPositions[index] = Bgs[index].localPosition.y;
			// With a speed of 2 on a background scaled 1.76, the layer's end value is about 1.14.
			speedBackground = SpeedBgs[index] / Background.transform.localScale.x;
			// Keys built from time and value alone have flat tangents, so the curve eases from
			// -speed at tilt -0.8 to +speed at +0.8 and passes 0 at tilt 0. Tilts beyond ±0.8 hold
			// the end value.
			CurveBgs[index] = new AnimationCurve(new Keyframe(-NormalizedValue, -speedBackground), new Keyframe(NormalizedValue, speedBackground));
		}
		
		// The handlers of an earlier instance (a scene loaded again) are dropped, so the static
		// methods reach only the live one.
		_Hide = _Show = _Resize = null;
		_Hide += delegate {
			foreach (Transform bg in Bgs) {
				bg.gameObject.SetActiveRecursively(false);
			}
			Move = false;
		};
		
		_Show += () => {
			for(int index = 0; index < Bgs.Length; index++) {
				// Only the layer object itself is activated here, while Hide deactivates
				// recursively.
				Bgs[index].gameObject.active = true;
			}

			// This needs at least two layers, and CURRENT_STAGE must index one of the four stage
			// rows of BgsTextures. Entry 0 of the row goes to layer 0 and entry 1 to layer 1.
			Bgs[0].renderer.sharedMaterial.mainTexture = BgsTextures[Info.LevelController.CURRENT_STAGE][0][Window.SCREEEN_FORMAT].Texture;
			Bgs[1].renderer.sharedMaterial.mainTexture = BgsTextures[Info.LevelController.CURRENT_STAGE][1][Window.SCREEEN_FORMAT].Texture;
            
			Move = true;
		};

		// Repeats Awake's fitting so that a changed screen format or resolution takes effect, and
		// re-reads each layer's Y for Update to restore.
		_Resize += () => {
			Background.localScale = new Vector3(Window.RESOLUTION.Attitude * scaleSetting[Window.SCREEEN_FORMAT][0] / Window.RESOLUTION.RealAttitude,
								Window.RESOLUTION.Attitude * scaleSetting[Window.SCREEEN_FORMAT][1] / Window.RESOLUTION.RealAttitude,
								Background.localScale.z);
			Background.position = new Vector3(Background.position.x, scaleSetting[Window.SCREEEN_FORMAT][2], Background.position.z);

			float speedBack;
			for (int index = 0; index < Bgs.Length; index++) {
				VerticalPositions[index] = Bgs[index].localPosition.y;
				speedBack = SpeedBgs[index] / Background.transform.localScale.x;
				CurveBgs[index] = new AnimationCurve(new Keyframe(-NormalizedValue, -speedBack), new Keyframe(NormalizedValue, speedBack));
			}
		};
		
		// Layers start hidden and still until Show is called.
		_Hide();
	}

	/// <summary>
	/// Both branches give the absolute difference of the two tilts: -0.3 and 0.2 give 0.5, and 0.5
	/// and 0.2 give 0.3.
	/// </summary>
	private static float getDistance(float X, float Y) {
		if(X < 0 && Y > 0 || Y < 0 && X > 0) {
			return Mathf.Abs(X) + Mathf.Abs(Y);
		} else {
			return Mathf.Abs(X - Y);
		}
	}

	private void Update() {
		if (Move) {
			float currentValue = MyInput.Input.acceleration.y;
            float distance = getDistance(lastValueX, currentValue);

			// Readings within 0.2 of the tracked tilt are treated as jitter and do not restart the
			// ease.
			if (distance > AccelerometerSensity) {

				if (startAnimationTime > 0f) {// interrupt
					// If an ease is running, the new one starts from where the old one is now, so
					// the layers don't jump.
					lastValueX = moveAnimation.Evaluate(Time.time - startAnimationTime);
                    distance = getDistance(lastValueX, currentValue);
				}

				// The ease takes half a second per 0.2 of tilt travelled, so a change of 0.4 takes
				// 1 second.
				lastAnimationTime = TimeForCameraMovePerSector * distance / AccelerometerSensity;
				moveAnimation = new AnimationCurve( new Keyframe(0, lastValueX), new Keyframe(lastAnimationTime, currentValue));
				// lastValueX now holds the target, so later readings are compared with where the
				// layers are heading.
				lastValueX = currentValue;
				startAnimationTime = Time.time;

			} else if(startAnimationTime > 0f) {
				distance = Time.time - startAnimationTime;
				// Past its end the curve holds its last key, so lastValueX settles on the target.
				// Setting startAnimationTime to -1 marks that no ease is running.
				if (distance > lastAnimationTime) {
					startAnimationTime = -1f;
					lastValueX = moveAnimation.Evaluate(distance);
					return;
				}
				distance = moveAnimation.Evaluate(distance);

				Vector3 position;
				for (int index = 0; index < Bgs.Length; index++) {
					position = Bgs[index].localPosition;
					position.x = CurveBgs[index].Evaluate(distance);
					// Y is reset to the value captured in Awake or Resize, so only X follows the
					// tilt.
					position.y = VerticalPositions[index];
					Bgs[index].localPosition = position;
				}
			}
		}
	}

#endregion

#region Public members

	public Transform Background;

	public Transform[] Bgs;
	
	public float[] SpeedBgs;

#endregion

#region Private constants

	private const float NormalizedValue = 0.8f;

	private const float TimeForCameraMovePerSector = 0.5f;

	private const float AccelerometerSensity = 0.2f;

#endregion

#region Private fields

	#region State

	/// <summary>
	/// The tilt the layers are at, or are easing toward.
	/// </summary>
	private float lastValueX;

	/// <summary>
	/// A startAnimationTime of -1 means no ease is running; lastAnimationTime is the running ease's
	/// length in seconds.
	/// </summary>
	private float startAnimationTime = -1f, lastAnimationTime = -1f;

	#endregion

	#region Requirement

	/// <summary>
	/// Static and shared by every instance; Show sets it and Hide clears it.
	/// </summary>
	private static bool Move = false;

	private AnimationCurve[] CurveBgs;

	private float[] VerticalPositions;

	private AnimationCurve moveAnimation;

	#region Setting

	/// <summary>
	/// Holds one row per stage, each with two layer textures that are indexed again by screen
	/// format.
	/// </summary>
	private IScreenIndexableTexture[][] BgsTextures = new IScreenIndexableTexture[][] {
		MyTextureResources.Resources[new TextureType[] { TextureType.BG_01_01, TextureType.BG_01_02 }],
		MyTextureResources.Resources[new TextureType[] { TextureType.BG_02_01, TextureType.BG_02_02 }],
		MyTextureResources.Resources[new TextureType[] { TextureType.BG_03_01, TextureType.BG_03_02 }],
		MyTextureResources.Resources[new TextureType[] { TextureType.BG_04_01, TextureType.BG_04_02 }]
	};

	/// <summary>
	/// For each screen format: X scale, Y scale and the background's world Y.
	/// </summary>
	private static readonly EnumUserSettings<ScreenFormat, float[]> scaleSetting = new EnumUserSettings<ScreenFormat, float[]>(
		new Setting<ScreenFormat, float[]>(ScreenFormat._480_320, new float[]{1.76f, 1.76f, -5.9f}),
		new Setting<ScreenFormat, float[]>(ScreenFormat._800_480, new float[]{1.88f, 1.88f, -6.4f}),
		new Setting<ScreenFormat, float[]>(ScreenFormat._1024_600, new float[]{1.91f, 1.91f, -6.2f}),
		new Setting<ScreenFormat, float[]>(ScreenFormat._1280_800, new float[]{1.8f, 1.8f, -6.25f})
	);

	#endregion

	#endregion

#endregion
}
