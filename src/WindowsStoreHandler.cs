/*
 * Unity MonoBehaviour with only an empty public constructor and no behaviour of its own.
 */
using UnityEngine;
using WinControls.Store;

public class WindowsStoreHandler : MonoBehaviour {

    public WindowsStoreHandler()
    {

    }

}
