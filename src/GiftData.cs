/*
 * Pairs a small id with an item string, both set once by the constructor and read through getters;
 * ToString prints both on one line.
 */
using UnityEngine;

public class GiftData
{
    private string small_id = "";
    private string item = "";

    public GiftData(string pSmall_id, string pItem)
    {
        small_id = pSmall_id;
        item = pItem;
    }
    public string getSmallId()
    {
        return small_id;
    }
    public string getItem()
    {
        return item;
    }

    public override string ToString()
    {
        return string.Format("small_id: {0}  item: {1}", this.small_id, this.item);
    }
}
