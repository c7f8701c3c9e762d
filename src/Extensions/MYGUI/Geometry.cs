/*
 * Rect-based button bunches drawn with GUI.Button: a single button, a free list of rectangles, a
 * line and a grid. The line and grid bunches compute their rectangles from a start point, a button
 * size and a step between left-up corners. Scale and Move build new bunches from transformed
 * inputs and keep the same action, and each copy's original is set to this bunch's Original, so
 * every copy points back to the first untransformed bunch.
 */
using Extensions.ExScreen;
using UnityEngine;

namespace Extensions.MYGUI
{
    public class ButtonOneBunch : AbstractButtonOneBunch<Rect>
    {
        public ButtonOneBunch(Rect rect, IButtonAction click): base(rect, click)
        {
        }
        public override void OnGUI(GUIStyle style)
        {
            if (GUI.Button(figure, string.Empty, style))
            {
                // -1 stands for the only button in this bunch.
                click.Click(-1);
            }
        }

        public override IBunch Scale(Vector2 scaleVector)
        {
            // The copy shares the click action and links to the root Original, so scaling twice
            // still leads back to the untransformed bunch.
            ButtonOneBunch bunche = new ButtonOneBunch(figure.Scale(scaleVector), click);
            bunche.original = this.Original;
            return bunche; 
        }
        public override IBunch Move(Vector2 moveVector)
        {
            ButtonOneBunch bunche = new ButtonOneBunch(figure.Move(moveVector), click);
            bunche.original = this.Original;
            return bunche; 
        }
    }
    public class ButtonBunch : AbstractButtonBunch<Rect>
    {
        public ButtonBunch(Rect[] rects, IButtonAction buttonAction) : base(rects, buttonAction)
        {
        }
        public override void OnGUI(GUIStyle style)
        {
            // Each rectangle is its own button, and the click index is its position in figures.
            for(int i=0; i<figures.Count; ++i)
                if (GUI.Button(figures[i], string.Empty, style))
                {
                    buttonAction.Click(i);
                }
        }
        public override IBunch Scale(Vector2 scaleVector)
        {
            // The whole rectangle array is transformed and wrapped in a new bunch with the same
            // action.
            ButtonBunch bunche = new ButtonBunch(figures.ToArray().Scale(scaleVector), buttonAction);
            bunche.original = this.Original;
            return bunche;
        }
        public override IBunch Move(Vector2 moveVector)
        {
            ButtonBunch bunche = new ButtonBunch(figures.ToArray().Move(moveVector), buttonAction);
            bunche.original = this.Original;
            return bunche;
        }
    }
    public class ButtonLineBunch : AbstractButtonLineBunch<Rect>
    {
        public ButtonLineBunch(Point startPoint, ButtonSize buttonSize, ButtonSize buttonsLeftUpPositionsDeviation,
                       IButtonArrayAction actions) : base(startPoint, buttonSize, buttonsLeftUpPositionsDeviation, actions)
        {
        }
        public override void OnGUI(GUIStyle style)
        {
            // The loop runs to count, taken from actions.Actions, which is also the number of
            // rectangles GetAllFigures built.
            for (int i = 0; i < count; ++i)
                if (GUI.Button(figures[i], string.Empty, style))
                {
                    // The button position is passed as both the line index and the index, so
                    // ButtonArrayAction calls delegate i with i.
                    actions.Click(i, i);
                }
        }
        public override IBunch Scale(Vector2 scaleVector)
        {
            // Start, size and step are all scaled component-wise, so the line scales about the
            // origin: start (10, 10), size (40, 20) and step (50, 0) scaled by 2 give start (20,
            // 20), size (80, 40) and step (100, 0).
            ButtonLineBunch line = new ButtonLineBunch(startPoint.Scale(scaleVector),
               buttonsSize.Scale(scaleVector), buttonsLeftUpPositionsDeviation.Scale(scaleVector), actions);
            line.original = this.Original;
            return line;
        }
        public override IBunch Move(Vector2 moveVector)
        {
            // Moving shifts only the start point; size and step stay, so every button shifts by
            // the same vector.
            ButtonLineBunch line = new ButtonLineBunch(startPoint + moveVector, buttonsSize, buttonsLeftUpPositionsDeviation, actions);
            line.original = this.Original;
            return line;
        }

        protected override Rect[] GetAllFigures()
        {
            Point pos = new Point(startPoint);
            Rect[] rects = new Rect[count];
            for (int i = 0; i < count; ++i)
            {
                rects[i] = new Rect(pos.X, pos.Y, buttonsSize.Width, buttonsSize.Height);
                // Each corner is the previous corner plus the step: start (10, 10), step (50, 0)
                // and count 3 give buttons at x 10, 60 and 110, all at y 10.
                pos = new Point(pos.X + buttonsLeftUpPositionsDeviation.Width, pos.Y + buttonsLeftUpPositionsDeviation.Height);
            }
            return rects;
        }
    }
    /// <summary>
    /// WARNING: countOfButnsAndActions[x] ------- countOfButnsAndActions[x][y] ---- x - column, y - row
    /// </summary>
    public class ButtonTableBunch : AbstractButtonTableBunch<Rect>
    {
        public ButtonTableBunch(Point startPoint, ButtonSize buttonSize, ButtonSize buttonsLeftUpPositionsDeviations,
                                IButtonTableAction buttonAction):base( startPoint,  buttonSize,  buttonsLeftUpPositionsDeviations,
                                 buttonAction)
        { }


        public override void OnGUI(GUIStyle style)
        {
            // Outer loop over columns, inner over rows, with the row count read from column 0.
            for (int i = 0; i < table.Length; ++i)
                for (int j = 0; j < table[0].Length; ++j)
                    if (GUI.Button(table[i][j], string.Empty, style))
                    {
                        // Column and row fold into one index: column 2, row 5 gives 2005.
                        buttonAction.Click(i, j, MAX_BUTTONS*i + j);
                    }
        }
        public override IBunch Scale(Vector2 scaleVector)
        {
           // The object initializer sets original after the constructor has already built the
           // table.
           return  new ButtonTableBunch(startPoint.Scale(scaleVector),
                 buttonSize.Scale(scaleVector),
                 buttonsLeftUpPositionsDeviations.Scale(scaleVector),
                  buttonAction) { original = this.Original };
        }
        public override IBunch Move(Vector2 moveVector)
        {
            ButtonTableBunch table = new ButtonTableBunch(this.startPoint + moveVector, this.buttonSize,
                this.buttonsLeftUpPositionsDeviations, buttonAction);
            table.original = this.Original;
            return table;
        }

        protected override Rect[][] GetAllFigures()
        {
            // Sized Columns by Rows from the action, with every column given Rows rectangles.
            Rect[][] table = new Rect[buttonAction.Columns][];
            Point posSize = new Point(startPoint);
            for (int i = 0; i < buttonAction.Columns; ++i)
            {
                table[i] = new Rect[buttonAction.Rows];
                for (int j = 0; j < buttonAction.Rows; ++j)
                {
                    // Each position is computed directly from column and row rather than
                    // accumulated: start (0, 0), step (50, 30), column 2, row 1 gives (100, 30).
                    posSize = new Point(startPoint.X + buttonsLeftUpPositionsDeviations.Width * i,
                        startPoint.Y + buttonsLeftUpPositionsDeviations.Height * j);
                    table[i][j] = new Rect(posSize.X, posSize.Y, buttonSize.Width, buttonSize.Height);
                }
            }
            return table;
        }

    }

}
