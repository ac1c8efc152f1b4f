/*
 * Sets a drop label's text and fixes its size, centred alignment, lower-centre anchor, position
 * 130 up and 250 maximum width.
 */
using UnityEngine;
using Framework;

public class ChestDropName : MonoBehaviour
{
    public SpriteText dropNeme;

    public void DropName(string name)
    {
        this.dropNeme.text = name;
        dropNeme.characterSize = 35;
        dropNeme.alignment = SpriteText.Alignment_Type.Center;
        dropNeme.anchor = SpriteText.Anchor_Pos.Lower_Center;
        dropNeme.transform.localPosition = new Vector3(0,130,-5);
        dropNeme.maxWidth = 250;


    }
}
