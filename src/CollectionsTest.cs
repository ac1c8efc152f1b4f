/*
 * Test button: builds and parses a fresh ResourceParser into GS, then loads page 0 of the scene's
 * CollectionsPanel.
 */
using UnityEngine;

public class CollectionsTest : MonoBehaviour
{
    #region Unity
    void OnGUI()
    {
        if(GUI.Button(new Rect(10, 10, 120, 40), "Test Collections"))
        {
            GS.resourceParser = new ResourceParser();
            GS.resourceParser.ParseAll();

            CollectionsUtils.InstanceOf<CollectionsPanel>().LoadPage(0);
        }
    }
    #endregion
}
