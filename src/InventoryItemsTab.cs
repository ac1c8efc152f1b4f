/*
 * Shows the player's tools six at a time in fixed view slots, with next and previous buttons that
 * wrap around. LoadPage resets every slot, then fills them from GS.Player.GetTools() for the
 * chosen page. The page count comes from counting inventory entries of type Tools. currentPage is
 * the shared state that LoadNext, LoadPrev and LoadCurrent move and reload, and enabling the
 * component reloads it and wires the buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryItemsTab : MonoBehaviour 
{
	public InventoryItemsView v00;
	public InventoryItemsView v01;
	public InventoryItemsView v02;
	
	public InventoryItemsView v10;
	public InventoryItemsView v11;
	public InventoryItemsView v12;
	
	public UIButton nextButton;
	public UIButton prevButton;
	
	public int currentPage = 0;
	
	/// <summary>
	/// Builds a new array on each access; slot 0 is v00 and slot 5 is v12, the order LoadPage
	/// fills.
	/// </summary>
	public InventoryItemsView[] ViewArray	
    {
        get
        {
            return new InventoryItemsView[] { v00, v01, v02, v10, v11, v12 };
        }
    }
	
	public void OnVisible()
	{
		if( gameObject.active )
		{
			
		}
	}
	
	int GetItemsCount()
	{
		if( GS.Player == null )
			return 0;
		
		int count = 0;
		
		foreach( InventoryItem item in GS.Player.InventoryItems )
		{
			if( item.objectInfo.ObjectType == InventoryObjectType.Tools )
			{
				count++;
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// Rounds up: 7 tools give 7/6+1 = 2 pages, 12 give 2, and 0 give 0, which LoadPage turns into
	/// page 0 with no slots filled.
	/// </summary>
	public int NumberPages
	{
		get
		{
			int items = GetItemsCount();
			
			if( items % 6 == 0 )
				return items / 6;
			
			return items / 6 + 1;
		}
	}
	
	public void LoadPage( int page )
	{
		if( GS.Player != null )
		{
			// This clamps currentPage, and the page argument is clamped the same way.
			UpdateCurrentPageIndex();

			if( page >= NumberPages )
				page = NumberPages - 1;
			if( page < 0 )
				page = 0;

			ResetViews();
			
			List<InventoryItem> tools = GS.Player.GetTools();
			InventoryItemsView[] views = ViewArray;
			
			// The loop stops at the end of the list, so the last page may fill fewer slots.
			for( int i = 6 * page; i < Mathf.Min( 6 * ( page + 1 ), tools.Count ); i++ )
			{
				views[ i - 6 * page ].Init( tools[i].objectInfo );
			}
		}
	}
				
				
	public void LoadNext()
	{
		currentPage++;
		
		if( currentPage >= NumberPages )
			currentPage = 0;
		
		LoadPage( currentPage );
	}
				
	public void LoadPrev()
	{
		currentPage--;
		
		if( currentPage < 0 )
			currentPage = NumberPages - 1;
		
		LoadPage( currentPage );
	}
				
	public void LoadCurrent()
	{
		LoadPage( currentPage );	
	}
			
	public void ResetViews()
	{
		InventoryItemsView[] views = ViewArray;
		
		for( int i = 0; i < views.Length; i++ )
			views[i].Reset();
	}
	
	void UpdateCurrentPageIndex()
	{
		if( currentPage >= NumberPages )
			currentPage = NumberPages - 1;
		
		if( currentPage < 0 )
			currentPage = 0;
	}			

	void OnEnable()
	{
		LoadCurrent();
		nextButton.SetValueChangedDelegate(delegate(IUIObject nb){
			LoadNext();
		});
		
		prevButton.SetValueChangedDelegate(delegate(IUIObject pb){
			LoadPrev();
		});
	}

	//Singleton
	static InventoryItemsTab _inst = null;
	/// <summary>
	/// Found once through GS.FindObj and cached in _inst for later calls.
	/// </summary>
	public static InventoryItemsTab Instance
	{
		get
		{
			if(  _inst == null )
				_inst = GS.FindObj<InventoryItemsTab>();
			return _inst;
		}
	}
}
