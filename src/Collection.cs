/*
 * Holds one collection entry's id, effect, page placement and count, a name that is localized on
 * read, and a prefab loaded on demand. GetCopy copies the data fields but not the cached prefab,
 * so a copy loads its own.
 */
using UnityEngine;

public class Collection
{
	public string Id;
	public CollectionEffect Effect;
	public int Page;
	public int PagePos;
	public int Count;

	private string Name = string.Empty;
	private GameObject objPrefab;

	public Collection ()
	{
	}

	public string getNameLoc(){
		return Localizator.getText(Name);
	}

	public void setNameLoc(string nm){
		Name = nm;
	}

	public override string ToString ()
	{
		return string.Format ("id: {0}, Name: {1}, Effect: {2}, Page: {3}, PagePos: {4}, Count: {5}", Id, Name, Effect, Page, PagePos, Count);
	}

	public Collection GetCopy ()
	{
		return new Collection () {
			Id = this.Id,
			Name = this.Name,
			Effect = this.Effect,
			Page = this.Page,
			PagePos = this.PagePos,
			Count  = this.Count
		};
	}

	public GameObject GetPrefab ()
	{
		// Loads Items/<Id> once; a null result is retried on the next call.
		if (!objPrefab) {
			objPrefab = (GameObject)Resources.Load ("Items/" + Id, typeof(GameObject));
		}

		return objPrefab;
	}

}
