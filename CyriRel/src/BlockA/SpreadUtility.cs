using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace BlockA
{
	/// <summary>
	/// Static helper that sets keyboard shortcuts on a Spread grid; the constructor is never
	/// needed.
	/// </summary>
	public class SpreadUtility
	{
        public SpreadUtility()
        {
        }

        public static void MapKeyStrokes(FpSpread fpSpread1)
        {
            // Bindings go into the focused-mode map, so they apply only while the grid itself has
            // focus.
            InputMap im;
            im = fpSpread1.GetInputMap(InputMapMode.WhenFocused);
            //this maps Ctrl-X (not an appropriate action for a 
            // read-only spreadsheet) to the cut data only action
            im.Put(new Keystroke(Keys.X, Keys.Control), SpreadActions.ClipboardCutDataOnly);
            //this maps Ctrl-C to the copy action
            im.Put(new Keystroke(Keys.C, Keys.Control), SpreadActions.ClipboardCopy);
            //this maps Ctrl-V to the paste action
            im.Put(new Keystroke(Keys.V, Keys.Control), SpreadActions.ClipboardPasteValues);


            //this maps Enter to the Next Row action
            im.Put(new Keystroke(Keys.Enter, Keys.None), SpreadActions.MoveToNextRow);
            
            // Enter is also bound in the ancestor map, so it still moves to the next row while a
            // child editor has focus.
            InputMap im2;
            im2 = fpSpread1.GetInputMap(InputMapMode.WhenAncestorOfFocused);
            im2.Put(new Keystroke(Keys.Enter, Keys.None), SpreadActions.MoveToNextRow);

            //this maps the Delete key to the Clear Cell action
            im.Put(new Keystroke(Keys.Delete, Keys.None), SpreadActions.ClearCell);
        }
	}
}
