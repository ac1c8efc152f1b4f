/*
 * Pairs a collection id with description keys and builds a localized text block from them; the
 * static lookup finds the parsed entry for an id.
 */
using System;
using System.Collections.Generic;

public class CollectionEffectsInfo
{
    public string collectionId;
    private List<string> effectsDescriptions;
    
    public CollectionEffectsInfo()
    {
        this.collectionId = string.Empty;
        this.effectsDescriptions = new List<string>();
    }

    public CollectionEffectsInfo(string cId, List<string> eDesc)
    {
        this.collectionId = cId;
        this.effectsDescriptions = eDesc;
    }

    public void AddDescription(string str)
    {
        // The list is null when the two-argument constructor got null, so it is created on first
        // use.
        if (this.effectsDescriptions == null)
        {
            this.effectsDescriptions = new List<string>();
        }
        this.effectsDescriptions.Add(str);
    }

    public string CollectionId
    {
        get
        {
            return collectionId;
        }
    }

    public List<string> Descriptions
    {
        get
        {
            return effectsDescriptions;
        }
    }

    public string GetFormattedInfoString()
    {
        // Starts from the localized header, then adds each key's localized text on its own line,
        // indented two spaces; with no keys only the header is returned.
        string str = Localizator.getText("head_collection");
        if (this.effectsDescriptions == null)
        {
            this.effectsDescriptions = new List<string>();
        }

        foreach (var item in this.effectsDescriptions)
        {
            str += Environment.NewLine + "  " + Localizator.getText(item);
        }

        return str;
    }

    public static CollectionEffectsInfo GetCollectionInfo(string cId)
    {
        if (GS.resourceParser == null)
            return null;

        if (GS.resourceParser.CollectionEffectsDescriptions == null)
            return null;

        foreach (var item in GS.resourceParser.CollectionEffectsDescriptions)
        {
            // Ids match ignoring case and surrounding spaces, so " gold " finds "GOLD"; the first
            // match wins, and null means no match or no parser.
            if (item.CollectionId.ToUpper().Trim() == cId.ToUpper().Trim())
            {
                return item;
            }
        }
        return null;
    }
}
