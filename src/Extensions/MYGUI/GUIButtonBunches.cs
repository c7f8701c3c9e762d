/*
 * Buttons drawn as GUITexture objects and driven by MyInput touches instead of GUI.Button. The
 * single-texture bunch fires its action while exactly one touch is over it. The multi-texture
 * bunch records which texture a touch began on and fires that button's action only if the same
 * touch ends over it. Scale and Move return the same instance unchanged.
 */
using UnityEngine;
using MyInput;
using Extensions.ExScreen;
namespace Extensions.MYGUI
{
    public class TexturedButtonOneBunch : AbstractButtonOneBunch<GUITexture>
    {
        public TexturedButtonOneBunch(GUITexture texture, IButtonAction click): base(texture, click)
        {
        }
        public override void OnGUI(GUIStyle style)
        { 
            // Fires on every GUI call while one touch rests on the texture, not once per tap,
            // passing -1 as the index of the lone button.
            if (MyInput.Input.touchCount == 1 && figure.HitTest(MyInput.Input.GetTouch(0).position))
            {
                click.Click(-1);
                 
            }
        }

        /// <summary>
        /// Texture bunches ignore scaling and moving and hand back the same instance.
        /// </summary>
        public override IBunch Scale(Vector2 scaleVector)
        {
            return this;
        }
        public override IBunch Move(Vector2 moveVector)
        {
            return this;
        }
    }
    public class TexturedButtonBunch : AbstractButtonBunch<GUITexture>
    {
        /// <summary>
        /// Static, so all TexturedButtonBunch instances share the last touch read.
        /// </summary>
        private static MyInput.Touch touch;
        /// <summary>
        /// Index of the texture the current touch began on, or -1 when no touch is pending.
        /// </summary>
        private int index = -1;

        public TexturedButtonBunch(GUITexture[] textures, IButtonAction buttonAction)
            : base(textures, buttonAction)
        {
        }

        public override void OnGUI(GUIStyle style)
        {
            if (MyInput.Input.touchCount == 1)
            {
                touch = MyInput.Input.GetTouch(0);
                if (touch.phase == UnityEngine.TouchPhase.Began)
                {
                    for (int i = 0; i < figures.Count; ++i)
                    {
                        if (figures[i].HitTest(touch.position))
                        {
                            index = i;
                            // The first texture hit wins, so a later overlapping texture never
                            // receives the touch.
                            return;
                        }
                    }
                }
                else if (touch.phase == UnityEngine.TouchPhase.Ended)
                {
                    // The click fires only if the touch ends on the texture it began on: beginning
                    // and ending on texture 2 gives Click(2), while ending elsewhere just resets
                    // index without a click.
                    if (index != -1 && figures[index].HitTest(touch.position))
                    {
                        buttonAction.Click(index);
                        index = -1;
                    }
                    else
                        index = -1;       
                }
            }
        }
        public override IBunch Scale(Vector2 scaleVector)
        {
            return this;
        }
        public override IBunch Move(Vector2 moveVector)
        {
            return this;
        }

    }
}
