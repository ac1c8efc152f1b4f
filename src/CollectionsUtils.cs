/*
 * Static helpers that pick a collection's items from the parsed data, find a scene object by type,
 * and log UI state for debugging.
 */
using UnityEngine;
using System.Linq;

public class CollectionsUtils
{
    #region Collections
    /// <summary>
    /// Returns every parsed item whose CollectionId equals the collection's Id, in source order.
    /// Returns an empty array when nothing is parsed.
    /// </summary>
    public static InventoryObjectInfo[] GetCollectableObjectsForCollection(Collection collection)
    {
        if (GS.resourceParser == null)
            return new InventoryObjectInfo[0];
        return GS.resourceParser.CollectionsItems.Where(ci => ci.CollectionId == collection.Id).ToArray();
    }

    #endregion
    #region Cross app util methods
    public static T InstanceOf<T>()
    {
        // FindObjectOfType gives one active object of that type, or null when there is none.
        return (T)((object)UnityEngine.Object.FindObjectOfType(typeof(T)));
    }

    public static void PrintState()
    {
        string response = "***************STATE*****************" + System.Environment.NewLine;
        // Logs the game mode, the tools dialog visibility and whether the panel controller is
        // animating.
        response += "MODE: " + Utility.gm.ToString() + System.Environment.NewLine;
        response += "TOOLS VISIBLE?: " + Utility.ToolsDialogVisible.ToString() + System.Environment.NewLine;
        response += "CollectionsPanelController animated?: " + InstanceOf<CollectionsPanelController>().Animated.ToString() + System.Environment.NewLine;
        Debug.Log(response);
    }
	#endregion
}
