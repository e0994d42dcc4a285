/*
 * Declares what a variable-selection dialog hands back: X and Y column indices, group column and
 * items, and detect columns.
 */
namespace CyriRel
{
    public interface ISelectedData
    {
        int[] GetXSelectedColIndices();
        int[] GetYSelectedColIndices();
        int GetGroupColVar();
        int GetSelectedGroupIndex();
        int GetSelectedYIndex();
        int GetSelectedXIndex();
        int[] GetDetectColIndices();
        string[] GetSelectedGroupItems();
    }
}
