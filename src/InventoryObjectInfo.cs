using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Catalog and inventory record for one item. Prefab fields are loaded lazily from Resources and
/// cached on first successful load.
/// </summary>
public class InventoryObjectInfo 
{
		#region Catalog data	

		public int npcRewardMoney = 0;
		public int npcRewardExp = 0;
		public float weapProb = 0;
		GameObject prefab;
		GameObject entryListItemPrefab;
		GameObject gameBonusPrefab;
		GameObject gamePrefab;

        /// <summary>
        /// Text fields hold localization keys, not display text; the getters ending in Loc
        /// translate them through Localizator on every call.
        /// </summary>
        private string mName = String.Empty;
        private string mBonusDescription = String.Empty;
        private string mConsumableDescription = String.Empty;
        private string mToolsDescription = String.Empty;
        public List<NPCRewardData> npcRewardList = new List<NPCRewardData>();
        public string npcSpeech = String.Empty;
        public string npcKillWeaponId = String.Empty;
		
		/// <summary>
        /// Gets or sets the prefab id.
        /// </summary>
        /// <value>The prefab id.</value>
        public string PrefabId { get; set; }
		
		/// <summary>
		/// Gets or sets the room id.
		/// </summary>
		/// <value>The room id.</value>
		public string RoomId { get; set; }	
		
		/// <summary>
		/// Gets or sets the drop probability.
		/// </summary>
		/// <value>The drop probability. Only relevant to NPC rewards</value>
		public float Probability { get; set; }	
		
		/// <summary>
		/// Gets or sets the rank.
		/// </summary>
		/// <value>The rank.</value>
		public int Rank { get; set; }
		
		/// <summary>
		/// Gets or sets the room mode.
		/// </summary>
		/// <value>The room mode.</value>
		public RoomModeState RoomMode { get; set; }		
		
		/// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>The type of the object.</value>
        public InventoryObjectType ObjectType { get; set; }
		
		#endregion
		
		#region Inventory data

		private string mWeaponDescription = String.Empty;
		
		 /// <summary>
        /// Gets or sets the inventory id.
        /// </summary>
        /// <value>The inventory id.</value>
        public string InventoryId { get; set; }
		
		/// <summary>
		/// Gets or sets the type of the bonus.
		/// </summary>
		/// <value>The type of the bonus.</value>
		public BonusType TypeOfBonus { get; set; }		
		
		/// <summary>
		/// Gets or sets the bonus time for game play.
		/// </summary>
		/// <value>The bonus time.</value>
		public int BonusTime { get; set; }
		
		/// <summary>
		/// Gets or sets the price of inventory.
		/// </summary>
		/// <value>The price.</value>
		public int Price1 { get; set; }
		
		/// <summary>
		/// Gets or sets the price of inventory.
		/// </summary>
		/// <value>The price.</value>
		public int Price2 { get; set; }
		
		/// <summary>
		/// Gets or sets the bonus value.
		/// </summary>
		/// <value>The bonus value.</value>
		public int BonusValue { get; set; }
		
		/// <summary>
		/// Gets or sets the collection id.
		/// </summary>
		/// <value>The collection id.</value>
		public string CollectionId { get; set; }
		
		/// <summary>
		/// Gets or sets the collection position.
		/// </summary>
		/// <value>The collection position.</value>
		public int CollectionPos { get; set; }
		
		/// <summary>
		/// Gets or sets the consumable item count (How many items in bundle).
		/// </summary>
		/// <value>The consumable count.</value>
		public int ConsumableCount { get; set; }
		
		/// <summary>
		/// Gets or sets the consumable value (Modifier to get desired effect).
		/// </summary>
		/// <value>The consumable value.</value>
		public int ConsumableValue { get; set; }
		
		/// <summary>
		/// Gets or sets the consumable effect.
		/// </summary>
		/// <value>The consumable effect.</value>
		public ConsumableEffect ConsumableEffect { get; set; }	
		
		/// <summary>
		/// Gets or sets the tools effect.
		/// </summary>
		/// <value>The tools effect.</value>
		public ToolsEffect ToolsEffect { get; set; }
		
		#endregion
		#region Getters
		
		/// <summary>
		/// Translates the stored key on each call, so the result follows the current language.
		/// </summary>
		public string getNameLoc()
		{
			return Localizator.getText(mName);
		}
		
		public string getNameId()
		{
			return mName;
		}
		
		public string getPrefabId()
		{
			return PrefabId;
		}
		
		/// <summary>
		/// Despite the name, this stores the raw key; getNameLoc translates it later.
		/// </summary>
		public void setNameLoc( string pName )
		{
		    mName = pName;
		}
		
		public string getNPCSpeechLoc()
		{
			return Localizator.getText(npcSpeech);
		}

		public string getConsumableDescriptionLoc()
		{
		    return Localizator.getText(mConsumableDescription);
		}

		public void setConsumableDescriptionLoc(string desc)
		{
		    mConsumableDescription = desc;
		}

		public string getToolDescriptionLoc()
		{
		    return Localizator.getText(mToolsDescription);
		}

		public void setToolDescriptionLoc(string desc)
		{
		    mToolsDescription = desc;
		}

		public string getWeaponDescriptionLoc()
		{
		    return Localizator.getText(mWeaponDescription);
		}

		public void setWeaponDescriptionLoc(string desc)
		{
		    mWeaponDescription = desc;
		}

		public string getBonusDescriptionLoc()
		{
		    return Localizator.getText(mBonusDescription);
		}

		public void setBonusDescriptionLoc(string desc)
		{
		    mBonusDescription = desc;
		}

		#endregion
		
		public void LoadPrefab()
		{
			// A failed load leaves prefab null, so every later call retries the load.
			if( !prefab )
			{
				// Types without a case here leave prefab null, so GetPrefab returns null for them.
				switch( ObjectType )
				{
					// Collection items are looked up by InventoryId under a lowercase "items"
					// folder, while the other types use PrefabId under "Items".
					case InventoryObjectType.CollectionsItem:
						// Trim removes stray whitespace from catalog ids before building the
						// resource path.
						prefab = ( GameObject ) Resources.Load( "items/CollectionItems/" + InventoryId.Trim(), typeof( GameObject ) );
						break;
	
					case InventoryObjectType.Bonuses:
						prefab = ( GameObject ) Resources.Load( "Items/Bonuses/" + PrefabId.Trim(), typeof( GameObject ) );
						break;

					case InventoryObjectType.ConsumableItems:
						prefab = ( GameObject ) Resources.Load( "Items/Consumable/" + PrefabId.Trim(), typeof( GameObject ) );
						break;
				}
			}
		}
		
		public GameObject GetPrefab()
		{
			if( !prefab )
			{
				LoadPrefab();	
			}
			
			return prefab;
		}
		

		/// <summary>
		/// Gets the inventory prefab.
		/// </summary>
		/// <returns>The inventory prefab.</returns>
		public GameObject GetInventoryPrefab()
		{
			return GetPrefab();	
		}
		
		/// <summary>
		/// Gets the list item prefab.
		/// </summary>
		/// <returns>The list item prefab.</returns>
		public GameObject GetListItemPrefab()
		{
			if( !entryListItemPrefab )
			{
				switch( ObjectType )
				{
					// Unlike LoadPrefab, this path uses PrefabId without trimming.
					case InventoryObjectType.CollectionsItem	: entryListItemPrefab = ( GameObject ) Resources.Load( "Items/CollectionItems/" + PrefabId, typeof( GameObject ) ); break;
				}
			}
			
			return entryListItemPrefab;
		}
		
		/// <summary>
		/// Gets the bonus game prefab.
		/// </summary>
		/// <returns>The bonus game prefab.</returns>
		public GameObject GetBonusGamePrefab()
		{
			if( !gameBonusPrefab )
			{
				// Uses the same path as GetGamePrefab but caches it in a separate field.
				gameBonusPrefab = ( GameObject ) Resources.Load( "Items/" + PrefabId, typeof( GameObject ) );
			}
			
			return gameBonusPrefab;
		}
		
		/// <summary>
		/// Gets the game prefab.
		/// </summary>
		/// <returns>The game prefab.</returns>
		public GameObject GetGamePrefab()
		{
			if( !gamePrefab )
			{
				gamePrefab = ( GameObject ) Resources.Load( "Items/" + PrefabId, typeof( GameObject ) );
			}
			
			return gamePrefab;
		}
		
		public override string ToString()
		{
			return string.Format("[InventoryObjectInfo: PrefabId={0}, Name={1}, RoomId={2}, Probability={3}, Rank={4}, RoomMode={5}, ObjectType={6}]", 
				PrefabId, getNameLoc(), RoomId, Probability, Rank, RoomMode, ObjectType);
		}
		
		public string GetConsumableItemsString()
		{
			string Result;			
            Result = String.Format("Id: {0}, Name: {1}, Count: {2}, Effect: {3}, Description: {4}, Money1: {5}, Money2: {6}", 
                PrefabId, getNameLoc(), ConsumableCount, 
                ConsumableEffect, getConsumableDescriptionLoc(), Price1, Price2);
			return Result; 		
		}
		
		/// <summary>
		/// Gets the Type of the money. (Money1, Money2)
		/// </summary>
		/// <returns>The Type of the money.</returns>
		public ConsumableMoneyType GetMoneyType()
		{
			if(Price1!=0 && Price2==0)
			{
				return ConsumableMoneyType.Money1;
			}
			else if(Price1==0 && Price2!=0)
			{
				return ConsumableMoneyType.Money2;
			}
			else
			{
				return ConsumableMoneyType.Money1;
			}
		}
		
		/// <summary>
		/// Gets the price of the consumable item.
		/// </summary>
		/// <returns>The price of the consumable item.</returns>
		public int GetPrice()
		{
			if(Price1!=0 && Price2==0)
			{
				return Price1;
			}
			else if(Price1==0 && Price2!=0)
			{
				return Price2;
			}
			
			return 0;
		}
		
		public enum ConsumableMoneyType 
		{
			Money1,
			Money2,
			Gift
		}
		
	
}
