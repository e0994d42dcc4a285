/*
 * Declares a cache over worksheet columns: a Refresh call, full name and index arrays, variable
 * lists for selection dialogs, group items and detect-column matching.
 */
namespace CyriRel
{
    public interface IDataCache
    {
        void Refresh();
        string[] GetFullNameArray();
        int[] GetFullColIndicesArray();
        Variable[] GetVariableArrayForListView();
        Variable[] GetPossibleGroupVariableArray();
        Variable[] GetVariablesWithMatchingDetects();
        string[] GetGroupVariableItemsFromAColumn(int col);
        int[] GetMatchingDetectColumnIndices(int[] variableColIndices);
    }
}
