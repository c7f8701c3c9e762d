// Plays the Unity player's part: builds what the game's scene holds, as the Unity editor would have
// saved it (engine scenes are not written here, so this program builds it). Art is blank placeholders.
using System;
using System.Reflection;
using Extensions.ExScreen;
using Extensions.Fonts;
using UnityEngine;

namespace Player
{
    public class Options
    {
        public int Width = 800;
        public int Height = 480;
        public RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public iPhoneGeneration Generation = iPhoneGeneration.Unknown;
        public bool Lite;
        public string PrefsPath = "player.playerprefs";

        /// <summary>--screen WxH, --device desktop|GENERATION (an iPhone generation such as iPhone3G or iPhone4), --lite, --prefs FILE.</summary>
        public static Options Parse(string[] args)
        {
            Options options = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--screen":
                        string[] size = args[++i].Split('x');
                        options.Width = int.Parse(size[0]);
                        options.Height = int.Parse(size[1]);
                        break;
                    case "--device":
                        string device = args[++i];
                        if (device != "desktop")
                        {
                            options.Platform = RuntimePlatform.IPhonePlayer;
                            options.Generation = (iPhoneGeneration)Enum.Parse(typeof(iPhoneGeneration), device, true);
                        }
                        break;
                    case "--lite":
                        options.Lite = true;
                        break;
                    case "--prefs":
                        options.PrefsPath = args[++i];
                        break;
                    default:
                        throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return options;
        }
    }

    public static class Scene
    {
        /// <summary>
        /// The camera with Main (its serialized fields set as the scene holds them) and the tilt
        /// background; then they wake, as the scene's objects do when it loads.
        /// </summary>
        public static Main Build(Options options)
        {
            Host.SetScreen(options.Width, options.Height);
            Host.SetDevice(options.Platform, options.Generation);
            Host.PrefsPath = options.PrefsPath;

            GameObject camera = new GameObject("Main Camera") { active = false };
            camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.AddComponent<Camera>();
            Main main = camera.AddComponent<Main>();
            main.NextButtonTexture = Blank("NextButton");
            main.BackButtonTexture = Blank("BackButton");
            main.LockButtonTexture = Blank("LockButton");
            main.LockClosedButtonTexture = Blank("LockClosedButton");
            main.NumberTextures = Blanks("Number_", 10, 0);
            main.gameHippoSexTextures = new Texture[] { Blank("GameHippoGirl"), Blank("GameHippoBoy") };
            main.LevelMapNumbers = Blanks("LevelMapNumber_", 5, 1);
            main.FonTexture = Blank("Fon");
            main.GameMusicOffTexture = Blank("GameMusicOff");
            main.GameSoundOffTexture = Blank("GameSoundOff");
            main.PauseTextTexture = Blank("PauseText");
            main.LevelMapCheckedPoint = Blank("LevelMapCheckedPoint");
            main.LevelMapPoints = Blank("LevelMapPoint");
            main.particles = new Extensions.ParticleSystem.Particles();

            GameObject fonPlane = new GameObject("FonPlane") { active = false };
            fonPlane.AddComponent<MeshRenderer>();
            main.FonPlane = fonPlane.transform;
            GameObject levelInfo = new GameObject("LevelInfo");
            main.LevelInfo = levelInfo.AddComponent<GUIText>();
            main.BackgroundParticle = new GameObject("BackgroundParticle").transform;
            main.fonts = Fonts(28, 42, 56, 65);
            SetField(main, "lite", options.Lite);

            GameObject tilt = new GameObject("Accelerometer") { active = false };
            Accelerometer accelerometer = tilt.AddComponent<Accelerometer>();
            Transform background = new GameObject("Background").transform;
            background.position = new Vector3(0f, 0f, 10f);
            accelerometer.Background = background;
            accelerometer.Bgs = new Transform[] { Layer("BG_Layer_01", background), Layer("BG_Layer_02", background) };
            accelerometer.SpeedBgs = new float[] { 0.5f, 1f };

            // The camera holding Main is activated and wakes before the tilt object, a fixed order
            // that a Unity player does not promise for the Awake calls of a loaded scene's
            // objects.
            camera.active = true;
            tilt.active = true;
            return main;
        }

        private static Transform Layer(string name, Transform background)
        {
            GameObject layer = new GameObject(name);
            layer.transform.parent = background;
            layer.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = name };
            return layer.transform;
        }

        public static Texture Blank(string name)
        {
            return new Texture2D { name = name };
        }

        private static Texture[] Blanks(string prefix, int count, int first)
        {
            Texture[] textures = new Texture[count];
            for (int i = 0; i < count; i++)
                textures[i] = Blank(prefix + (first + i));
            return textures;
        }

        /// <summary>A font for each screen format, in its size, as the inspector lists them.</summary>
        private static Fonts Fonts(params int[] sizes)
        {
            FontItem[] items = new FontItem[sizes.Length];
            for (int i = 0; i < sizes.Length; i++)
            {
                items[i] = new FontItem();
                SetField(items[i], "format", (ScreenFormat)(i + 1));
                SetField(items[i], "font", new Font { name = "Font_" + sizes[i] });
                SetField(items[i], "size", sizes[i]);
            }
            Fonts fonts = new Fonts();
            SetField(fonts, "fonts", items);
            return fonts;
        }

        /// <summary>Sets a serialized private field, as Unity's scene loading does.</summary>
        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }
    }
}
