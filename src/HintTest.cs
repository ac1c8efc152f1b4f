/*
 * Test harness that parses resources at Start. Two buttons show the hint window for two fixed
 * prefab ids, one at screen center and one at 30% of the screen width and height.
 */
using UnityEngine;

public class HintTest: MonoBehaviour
{
    #region vars

    ResourceParser resourceParser;

    #endregion

    #region unity

    void Start()
    {
        resourceParser = new ResourceParser();
        resourceParser.ParseAll();
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 120, 50), "Show hint window"))
        {
            var itemInfo = resourceParser.GetObjectInfoForPrefabId("B00001");
            HintWindow.Show(itemInfo, new Vector3(Screen.width * 0.5f, Screen.height * 0.5f,0));
        }

        if (GUI.Button(new Rect(10, 70, 120, 50), "Show hint window 2"))
        {
            var itemInfo = resourceParser.GetObjectInfoForPrefabId("B00002");
            HintWindow.Show(itemInfo, new Vector3(Screen.width * 0.3f, Screen.height * 0.3f, 0));
        }
    }


    #endregion

}
