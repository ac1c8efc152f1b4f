/*
 * Holds one small id and its wish list, parsed from a comma-separated string in the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class WishlistData
{
    private string small_id = "";
    private List<string> wishes;

    public WishlistData(string smallId, string wishlist_string)
    {
        small_id = smallId;
        // Empty pieces are dropped, so "a,,b," gives a and b, and an empty string gives an empty
        // list.
        string[] arr = wishlist_string.Split(new char[1] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        wishes = new List<string>(arr);
    }

    public string getSmallId()
    {
        return small_id;
    }

    public List<string> getWishes()
    {
        return wishes;
    }

    public override string ToString()
    {
        return string.Format("small_id: {0}  wishes: {1}", this.small_id, this.wishes.asString());
    }
}
