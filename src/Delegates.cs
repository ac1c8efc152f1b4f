/*
 * Declares global delegate types that serve as event and callback signatures across the game:
 * social login and posting results, store purchase and receipt validation outcomes, player stat
 * changes, quest and tutorial progress, and asset lookups used in sprite packing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void FacebookLoginFailedAction(string pError);
public delegate void FacebookLoginSuccessAction();
public delegate void FacebookPostAction();
public delegate void FacebookPostFailedAction(string pError);
public delegate void FacebookReceivedCustomRequestAction(object data);
/// <summary>
/// Friend lists and Twitter timeline results arrive as an untyped ArrayList, so handlers must cast
/// each element themselves.
/// </summary>
public delegate void FacebookReceivedFriendsAction(ArrayList pFriends);
public delegate void FacebookReceivedUserNameAction(string pUserName);
public delegate void FacebookSessionInvalidatedEventAction();
public delegate void FacebookUserNameRequestFailedAction(string pError);
public delegate void FeaturedAppDidLoadEventAction(Hashtable obj);
public delegate void FlyParticlesCompletedAction(SearchObjectInfo pSearchObjectInfo);
/// <summary>
/// GUIDFromPathDelegate, PathFromGUIDDelegate and LoadAssetDelegate are the three callbacks
/// ISpriteAggregator.Aggregate takes, so the caller decides how paths, GUIDs and asset loading are
/// resolved.
/// </summary>
public delegate string GUIDFromPathDelegate(string path);
public delegate void GameModeChangedAction(GameMode pOldGameMode, GameMode pNewGameMode);
/// <summary>
/// Object here is UnityEngine.Object, brought in by the using directive, not System.Object; the
/// same holds for LoadAssetDelegate.
/// </summary>
public delegate string GetAssetPathDelegate(Object asset);
/// <summary>
/// Gifts arrive as a typed list of the nested UserInfo.GiftInfo type, unlike the ArrayList used by
/// the social callbacks.
/// </summary>
public delegate void GiftsReceivedAction(List<UserInfo.GiftInfo> gifts);
public delegate Object LoadAssetDelegate(string path, System.Type type);
public delegate void MacAddressReceivedAction(string pMacAddress);
public delegate void NumberFoundedItemsChangedAction(int pNumberFoundedItems, int pTotalItems);
public delegate string PathFromGUIDDelegate(string guid);
public delegate void PlayerAvatarChangedAction(Texture2D pNewAvatarTexture);
/// <summary>
/// The energy, exp, gold and silver change signatures carry the old value, the new value and the
/// amount added, so a handler can show the change without tracking earlier state.
/// </summary>
public delegate void PlayerEnergyChangedAction(int pOldEnergy, int pNewEnergy, int pEnergyAdded);
public delegate void PlayerExpChangedAction(int pOldExp, int pNewExp, int pExpAdded);
public delegate void PlayerGameFriendsListUpdatedAction(List<UserInfo> pGameFriends);
public delegate void PlayerGoldChangedAction(int pOldGold, int pNewGold, int pGoldAdded);
/// <summary>
/// Level and name changes carry only the old and new values, with no separate amount.
/// </summary>
public delegate void PlayerLevelChangedAction(int pOldLevel, int pNewLevel);
public delegate void PlayerMaxEnergyChangedAction(int pMaxEnergy);
public delegate void PlayerNameChangedAction(string pOldName, string pNewName);
public delegate void PlayerReceivedAction();
public delegate void PlayerSilverChangedAction(int pOldSilver, int pNewSilver, int pSilverAdded);
public delegate void PlayerToolsItemsCountChangedAction(string pToolId, int pCount);
public delegate void ResourcesParsedAction();
/// <summary>
/// Quest-list handlers get the whole current list plus a QuestListChangedAction from Enums.cs that
/// says what kind of change happened.
/// </summary>
public delegate void RunningQuestListChangedAction(List<Framework.PlayerQuests.PlayerQuestInfo> pQuestList, QuestListChangedAction pQuestAction);
public delegate void SKProductListRequestFailedAction(string pError);
public delegate void SKPurchaseCancelledAction(string pError);
public delegate void SKPurchaseFailedAction(string pError);
public delegate void SKReceiptValidationFailedAction(string pError);
/// <summary>
/// The validation response is passed as a raw string, separately from the success and failure
/// callbacks.
/// </summary>
public delegate void SKReceiptValidationRawResponseReceivedAction(string response);
public delegate void SKReceiptValidationSuccessfulAction();
public delegate void SKRestoreTransactionsFailed(string pError);
public delegate void SKRestoreTransactionsFinished();
public delegate void SearchTimerCompletedAction();
public delegate void StrikeLineCompletedAction(string pTextId);
public delegate void TapAction(Vector2 pos);
public delegate void TapPointsReceivedAction(int totalPoints);
/// <summary>
/// Receives a TutorialStages value from Enums.cs, whose member order gives each stage its number.
/// </summary>
public delegate void TutorialStageChangedAction(TutorialStages stage);
public delegate void TwitterHomeTimelineFailedAction(string pError);
public delegate void TwitterHomeTimelineReceivedAction(ArrayList result);
public delegate void TwitterLoginAction();
public delegate void TwitterLoginFailedAction(string pError);
public delegate void TwitterPostAction();
public delegate void TwitterPostFailedAction(string pError);
public delegate void TwitterRequestDidFailEventAction(string pError);
public delegate void TwitterRequestDidFinishEventAction(object result);
public delegate void VideoAdClosedEventAction();
