/*
 * Bundles the options for a touch-screen keyboard request: the keyboard type, input flags and an
 * integer insert value.
 */
using UnityEngine;

public struct KEYBOARD_INFO
{
    public TouchScreenKeyboardType type;
    public bool autoCorrect;
    public bool multiline;
    public bool secure;
    public bool alert;
    public bool hideInput;
    public int insert;
}
