/*
 * Static helpers shared across the game: dialog flags with a shared dark backdrop, game mode
 * switching that notifies listeners, a lock flag, screen raycasts, time formatting, random values,
 * prefab spawning, toasts and a window stack. Much of it is static state, so flags such as
 * existActiveDialog and references such as darkTextureInstance or syncWindow stay set until the
 * matching Disable or Destroy method runs. Several prefabs are loaded from Resources on first use
 * and cached in static fields for later calls.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
public static class Utility
{
	/// <summary>
	/// Read through gm and changed only through sm, so every change reaches the mode handlers.
	/// </summary>
	static GameMode currentMode = GameMode.Common;
	
	public static bool wasLoginFacebookRoom = false;	
	
	static bool _gameLocked = false;
	
	// ACTive Dialog
	static bool existActiveDialog = false;
	
	public static bool ExistActiveDialog
	{
		get { return existActiveDialog;}
	}
	/// <summary>
	/// Loaded from Resources by whichever of SetActiveDialog or CreateDarkTexture runs first, then
	/// reused.
	/// </summary>
	static GameObject darkTexturePrefab;
	/// <summary>
	/// The backdrop tied to the active-dialog flag; SetActiveDialog creates it and
	/// DisableActiveDialog destroys it.
	/// </summary>
	static GameObject darkTextureInstance;
	/// <summary>
	/// A bare flag with no backdrop; ActionDialog sets it, makes its own dark texture, and checks
	/// it in show() so only one such dialog opens at a time.
	/// </summary>
	static bool existModalDialog = false;
	
	public static bool ExistModalDialog
	{
		get { return existModalDialog;}
	}
	
	/// <summary>
	/// Sets the active flag without a backdrop, so a later SetActiveDialog does nothing until the
	/// flag is cleared again.
	/// </summary>
	public static void SetActiveDialogWithoutDark()
	{
		existActiveDialog = true;
	}
	public static void DisableActiveDialogWithoutDark()
	{
		existActiveDialog = false;
	}
	
	public static void SetActiveDialog ()
	{
	
		// Does nothing while a dialog is already active, so at most one backdrop is tracked at a
		// time.
		if (!existActiveDialog)
		{
			existActiveDialog = true;
			if (!darkTexturePrefab)
			{
				darkTexturePrefab = Resources.Load("DarkTexture", typeof(GameObject)) as GameObject;
			}
			
			
			// документация
			// For normal cameras, z should be the distance from the camera. For orthographic cameras, z sets the nearclipplane, where positive values are closer to the camera and negative values are further away
			darkTextureInstance = GameObject.Instantiate(darkTexturePrefab, new UnityEngine.Vector3(0, 0, -31), Quaternion.identity) as GameObject;
		}	
	}
	
	/// <summary>
	/// Swaps the backdrop between two depths: at z -31 it moves to -36, at any other z it moves to
	/// -31. Nothing happens unless a dialog is active and the backdrop still exists.
	/// </summary>
	public static void MoveActiveDialogTextureMainWindow()
	{
		if (existActiveDialog)
		{
			if (darkTextureInstance)
			{
				if (darkTextureInstance.transform.position.z == -31)
				{
					darkTextureInstance.transform.localPosition = new UnityEngine.Vector3(0, 0, -36);
				}
				else
				{
					darkTextureInstance.transform.localPosition = new UnityEngine.Vector3(0, 0, -31);
				}
			}
		}
	}
	
	public static void SetActiveDialog (Vector3 pos)
	{
	
		if (!existActiveDialog)
		{
			existActiveDialog = true;
			if (!darkTexturePrefab)
			{
				darkTexturePrefab = Resources.Load("DarkTexture", typeof(GameObject)) as GameObject;
			}
			
			
			// документация
			// For normal cameras, z should be the distance from the camera. For orthographic cameras, z sets the nearclipplane, where positive values are closer to the camera and negative values are further away
			darkTextureInstance = GameObject.Instantiate(darkTexturePrefab, pos, Quaternion.identity) as GameObject;
		}	
	}
	
	/// <summary>
	/// Creates a separate backdrop that no flag tracks, so the caller must destroy it.
	/// </summary>
	public static GameObject CreateDarkTexture (Vector3 position)
	{
		if (!darkTexturePrefab)
		{
			darkTexturePrefab = Resources.Load("DarkTexture", typeof(GameObject)) as GameObject;
		}
		
		return GameObject.Instantiate(darkTexturePrefab, position, Quaternion.identity) as GameObject;
	}
	
	public static void DisableActiveDialog ()
	{
		if (existActiveDialog)
		{
			existActiveDialog = false;
			// The reference is not cleared, but Unity's null check treats the destroyed object as
			// false, so later checks skip it.
			if (darkTextureInstance)
				GameObject.Destroy(darkTextureInstance);
			
		}
	}
	
	public static void SetModalDialog()
	{
		existModalDialog = true;
	}
	
	public static void DisableModalDialog()
	{
		existModalDialog = false;
	}
	
	/// <summary>
	/// The old mode is kept before overwriting so each handler receives both. Handlers are looked
	/// up on every call, so ones created later are notified too.
	/// </summary>
	public static void sm(GameMode mode) {
		
		GameMode prevMode = currentMode;
		currentMode = mode;
		
		GameModeChangedHandler[] handlers = GS.FindObjs<GameModeChangedHandler>();
		for (int i = 0; i < handlers.Length; i++) {
			handlers[i].OnGameModeChanged(prevMode, currentMode);
		}
	}
	
	public static GameMode gm {
		get { return currentMode; }
	}
	
	public static void SetLock()
	{
		_gameLocked = true;
	}
	
	public static void Unlock()
	{
		_gameLocked = false;
	}
	
	public static bool Locked
	{
		get { return _gameLocked; }
	}

	/// <summary>
	/// Casts a ray from the main camera through the screen point and returns the name of the
	/// nearest hit's transform, or an empty string when nothing is hit.
	/// </summary>
	public static string MCObjName (Vector2 pos) {
		Ray r = Camera.main.ScreenPointToRay(pos);
		RaycastHit hitInfo;
		if (Physics.Raycast(r, out hitInfo)) {
			return hitInfo.transform.name;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Same as MCObjName through the pinch camera; also returns an empty string when there is no
	/// PinchController instance or it has no pinch camera.
	/// </summary>
	public static string PCObjName (Vector2 pos) {
		if (PinchController.Instance && PinchController.Instance.PinchCamera) {
			Camera pinchCamera = PinchController.Instance.PinchCamera;
			Ray r = pinchCamera.ScreenPointToRay(pos);
			RaycastHit hitInfo;
			if (Physics.Raycast(r, out hitInfo)) {
				return hitInfo.transform.name;
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Splits seconds into zero-padded strings, e.g. 3725 gives h 1 as "01", 125 left, m 2 as "02",
	/// s 5 as "05". Hours are not capped, so 360000 gives "100".
	/// </summary>
	public static void SecsToHMS (int secs, out string hh, out string mm, out string ss) {
		int h = secs / 3600;
		hh = h.ToString();
		if (hh.Length == 1)
			hh = "0" + hh;
				
		secs -= h*3600;
		int m = secs / 60;
		mm = m.ToString();
		if (mm.Length == 1)
			mm = "0" + mm;
		
		int s = secs - m*60;
		ss = s.ToString();
		if (ss.Length == 1)
			ss = "0" + ss;
	}

	public static string getHMSString (int seconds)
	{
		string hh, mm, ss;
		SecsToHMS( seconds,out hh,out mm,out ss);
		return hh + ":" + mm + ":" + ss;
	}
	
	/// <summary>
	/// Same split without padding, e.g. 3725 gives 1, 2 and 5.
	/// </summary>
	public static void GetHMSFromSeconds(int pSeconds, out int h, out int m, out int s)
	{
		h = pSeconds / 3600;
		int secondsLeft = pSeconds - h*3600;
		
		m = secondsLeft / 60;
		secondsLeft -= m*60;
		
		s = secondsLeft;
	}
	
	public static int MinToSecs (int min) {
		return min * 60;
	}
	
	public static float GetRandomInRange (float min, float max) {
		// Random.value lies in 0..1 inclusive, so the result stays in min..max; e.g. min 2, max 6,
		// value 0.25 gives 3.
		return min + UnityEngine.Random.value * (max - min);
	}
	
	public static Vector3 GetRandomInRange2d(float min, float max)
	{
		// x and y are drawn independently, so the point lies in a square, not a circle; z is 0.
		return new Vector3(GetRandomInRange(min, max), GetRandomInRange(min, max), 0f);
	}
	
	public static void ShowNotEnoughMoneyDialog () {
		GameObject notEnoughDialogPrefab = Resources.Load("Dialogs/NotEnoughMoneyDialog", typeof(GameObject)) as GameObject;
		GameObject.Instantiate(notEnoughDialogPrefab, new Vector3(0, 0, -20), Quaternion.identity);
	}
	
	public static bool ToolsDialogVisible 	{
		get { return false; }
	}
	
	/// <summary>
	/// Places the dialog at z -160 and returns it, or null when PrefabsHolder gives no prefab.
	/// </summary>
	public static GameObject ShowUniversalDialog (string title, string message, GameObject obj, System.Action positiveAction, System.Action negativeAction) {
		GameObject universalDialogPrefab = PrefabsHolder.GetUniversalDialogPrefab();
		if (universalDialogPrefab)
		{
			GameObject dialog = GameObject.Instantiate(universalDialogPrefab, new Vector3(0, 0, -160), Quaternion.identity) as GameObject;
			dialog.GetComponent<UniversalDialog>().Setup(title,message,obj,positiveAction,negativeAction);
			
			return dialog;
		}
		
		return null;
	}
	
	//загружает объект по имени поместы, помещает в мировые кординаты 0,0
	public static GameObject CreateObject(string resourceId)
	{
		GameObject obj = Resources.Load(resourceId, typeof(GameObject)) as GameObject;
		
		if (obj)
		{
			GameObject instance = GameObject.Instantiate(obj) as GameObject;
			return instance;
		}
		
		// A missing resource is logged and gives null rather than an exception.
		Debug.Log("Prefab not exist: " + resourceId);
		
		return null;
	}
	
	//создает экземпляр обьекта переданного префаба
	public static GameObject CreateObject(GameObject prefab)
	{
		return GameObject.Instantiate(prefab) as GameObject;
	}
	
	
	//загружает объект по имени поместы с локальной позицей
	public static GameObject CreateObject(string resourceId, Vector3 position)
	{
		GameObject obj = CreateObject (resourceId);
		if (obj) {
			obj.transform.localPosition = position;
			return obj;
		}
		
		return null;
	}
	
	/// <summary>
	/// Holds only the latest effect; another CreateEllipseEffect replaces the reference, so
	/// DestroyEllipseEffect removes only that one.
	/// </summary>
	public static GameObject ellipseEffect;
	
	public static void CreateEllipseEffect (Vector3 position)
	{
		GameObject ellipsePrefab = Resources.Load("Effects/EllipseController", typeof(GameObject)) as GameObject;
		GameObject ellipse = GameObject.Instantiate(ellipsePrefab, position, Quaternion.identity) as GameObject;
		ellipseEffect = ellipse;
	}
	
	public static void DestroyEllipseEffect ()
	{
		if (ellipseEffect) {
			GameObject.Destroy(ellipseEffect);
		}
	}
	
	public static void FireSparks (Vector3 position) {
		GameObject sparksPrefab = Resources.Load("Effects/Sparks", typeof(GameObject)) as GameObject;
		// The sparks instance is not kept, so this class never destroys it.
		GameObject sparks = GameObject.Instantiate(sparksPrefab, position, Quaternion.identity) as GameObject;
	}
	
	// время в секундах
	public static long GetCurrentEpoch () {
		// UTC ticks minus a fixed tick offset, divided by 10,000,000 ticks per second, giving
		// whole seconds.
		return (System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L) / 10000000L;
	}
	
	// время в днях
	public static int GetDaysFromEpoch (long epoch) {
		// Whole days, truncated: 90000 seconds gives 1.
		return (int)epoch / 86400;
	}
	
	public static double GetDaysFromEpochD (long epoch) {
		// Keeps the fraction: 90000 seconds gives 1.0417 days.
		return (double)epoch / 86400;
	}
	
	static GameObject waitTexturePrefab;
	static GameObject waitTextureInstance;
	/// <summary>
	/// Each call adds a new wait texture at z -400 and keeps only the newest, so DestroyWaitTexture
	/// removes only that one; HD screens get double scale.
	/// </summary>
	public static void CreateWaitTexture () {
		if (!waitTexturePrefab) {
			waitTexturePrefab = Resources.Load("WaitTexture", typeof(GameObject)) as GameObject;
		}
		
		waitTextureInstance = GameObject.Instantiate(waitTexturePrefab, new Vector3(0, 0, -400), Quaternion.identity) as GameObject;
		
		if (DeviceManager.isScreenHD()) {
			waitTextureInstance.transform.localScale = Vector3.one * 2;
		}
	}
	
	public static void DestroyWaitTexture () {
		if (waitTextureInstance) {
			GameObject.Destroy(waitTextureInstance);
		}
	}
	
	public static Vector3 ApplyZ(Vector3 vec, float z) {
		return new Vector3(vec.x, vec.y, z);
	}
	
	public static void CollectLootObjects () {
		LootObject[] obj = GS.FindObjs<LootObject>();
		for (int i = 0; i < obj.Length; i++) {
			obj[i].CollectLoot();
		}
	}
	
	public static bool questsAdded = false;
	
	private static GameObject _levelUpWndPrefab = null;
	/// <summary>
	/// The prefab is fetched from PrefabsHolder once and cached; each call opens a new window at z
	/// -50.
	/// </summary>
	public static void ShowLevelUpWindow ()
	{
		if (!_levelUpWndPrefab)
		{
			_levelUpWndPrefab = PrefabsHolder.GetLevelUpWindowPrefab();
		}
	
		GameObject window = GameObject.Instantiate(_levelUpWndPrefab, new Vector3(0, 0, -50), Quaternion.identity) as GameObject;
		
	}
	
	
	/// <summary>
	/// Lists of up to two items come back as the same instance, while longer lists come back as a
	/// new copy in a random order.
	/// </summary>
	public static List<InventoryObjectInfo> RandomizeList(List<InventoryObjectInfo> sourceList)
	{
		if (sourceList.Count == 0)
		{
			return sourceList;
		}
		if (sourceList.Count == 1)
		{
			return sourceList;
		}
		if (sourceList.Count == 2)
		{
			return sourceList;
		}
		List<InventoryObjectInfo> shuffledList = new List<InventoryObjectInfo>();
		
		for (int k = 0; k < sourceList.Count; k ++)
		{
			shuffledList.Add(sourceList[k]);	
		}
		
		// Item 0 is never chosen as i, but it can still move when a later item swaps with index 0.
		for (int i = 1; i < sourceList.Count; i++)
        {
            InventoryObjectInfo temp  = shuffledList[i];
            // Next(i + 1) returns 0..i, so item i swaps with an earlier item or stays in place.
            int randomIndex = GS.rndGen.Next(i + 1);
            shuffledList[i] = shuffledList[randomIndex];
            shuffledList[randomIndex] = temp;
        }
		return shuffledList;
	}
	private static GameObject syncWindowPrefab;
	private static GameObject syncWindow;
	
	/// <summary>
	/// Hashes the ASCII bytes of the text with MD5 and returns 32 lowercase hex characters, two per
	/// byte, e.g. byte 10 as "0a". Characters outside ASCII become "?" before hashing.
	/// </summary>
	public static string GetMD5HashString (string unhashed) {
        byte[] bytes = Encoding.ASCII.GetBytes(unhashed);
        MD5 md5 = MD5.Create();
        byte[] byteHash = md5.ComputeHash(bytes);
        StringBuilder sb = new StringBuilder();
 
        foreach (byte b in byteHash)
        {
            sb.Append(String.Format("{0:x2}", b));
        }
 
        string hash = sb.ToString();
        return hash;
	}
	
	/// <summary>
	/// Only collection items are spawned; unknown ids and other types are ignored.
	/// </summary>
	public static void EmitCollectionItem (string id, Vector3 position) {
		
		InventoryObjectInfo info = GS.resourceParser.GetObjectInfoForPrefabId(id);
		if (info != null && info.ObjectType == InventoryObjectType.CollectionsItem) {
			GameObject blockPrefab = info.GetGamePrefab();
			GameObject block = GameObject.Instantiate(blockPrefab, position, Quaternion.identity) as GameObject;
			// Tints the block grey at half-strength colour.
			block.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1));
			BoxCollider collider = block.AddComponent<BoxCollider>();
			SpriteBase sprite = block.GetComponent<SpriteBase>();
			Vector3 colliderSize = new Vector3(sprite.width, sprite.height, 0);
			// The collider gets twice the sprite's width and height, with zero depth.
			collider.size = 2*colliderSize;
			block.AddComponent<TapReceiver>();
			CollectionObject script = block.AddComponent<CollectionObject>();
			script.StartObject(info);
		}	
	}
	
	public static void QuestCompletedArrow()
	{
	}
	public static void SafeString()
	{
		UnityEngine.Debug.Log("a"+97);
		UnityEngine.Debug.Log("z"+122);
		UnityEngine.Debug.Log("A"+65);
		UnityEngine.Debug.Log("Z"+90);	
	}
	
	public static GameObject CreateObjectFromPrefab (GameObject prefab, Vector3 position) {
		return GameObject.Instantiate (prefab, position, Quaternion.identity) as GameObject;
	}
	
	/// <summary>
	/// Creates at most one sync window; further calls do nothing until DestroySyncWindow runs.
	/// </summary>
	public static void CreateSyncWindow () {
		if (!syncWindowPrefab) {
			syncWindowPrefab = PrefabsHolder.GetSyncWindowPrefab();
		}
		
		if (!syncWindow) {
			syncWindow = GameObject.Instantiate(syncWindowPrefab) as GameObject;
		}
	}
	
	public static void DestroySyncWindow () {
		if (syncWindow) {
			GameObject.Destroy(syncWindow);
			// Clearing the reference lets the next CreateSyncWindow build a new window.
			syncWindow = null;
		}
	}
	
	public static void ShowMsgBox (string text, System.Action okAction, Vector3 pos) {
		GameObject msgBoxPrefab = Resources.Load("MsgBox", typeof(GameObject)) as GameObject;
		GameObject msgbox = GameObject.Instantiate(msgBoxPrefab, pos, Quaternion.identity) as GameObject;
		msgbox.GetComponent<MsgBox>().Setup(text, okAction);
	}
	
	static GameObject toastPrefab;
	/// <summary>
	/// The toast prefab is loaded once and shared by both overloads; if it cannot be loaded,
	/// nothing is shown. This overload uses a fixed spot at 218, 260, -400.
	/// </summary>
	public static void ShowToast (string text) {
		if (!toastPrefab) {
			toastPrefab = Resources.Load("Dialogs/Toast", typeof(GameObject)) as GameObject;
		}
		if (toastPrefab) {
			GameObject toast = GameObject.Instantiate(toastPrefab, new UnityEngine.Vector3(218, 260, -400), Quaternion.identity) as GameObject;
			toast.GetComponent<Toast>().Show(text);
		}
	}
	
	public static void ShowToast (string text, Vector3 position) {
		if (!toastPrefab) {
			toastPrefab = Resources.Load("Dialogs/Toast", typeof(GameObject)) as GameObject;
		}
		if (toastPrefab) {
			GameObject toast = GameObject.Instantiate(toastPrefab, position, Quaternion.identity) as GameObject;
			toast.GetComponent<Toast>().Show(text);
		}
	}
	
	public static Camera GetPinchCamera() {
		
		// Finds the camera by the "PinchCamera" tag and returns null when no such object exists.
		GameObject pinchObj = GameObject.FindGameObjectWithTag("PinchCamera");
		if (pinchObj) {
			return pinchObj.GetComponent<Camera>();
		}
		return null;

	}
	
	/// <summary>
	/// Maps a point seen by the pinch camera into the main camera's world space through their
	/// shared screen point, keeping the input z. With no pinch camera the input comes back
	/// unchanged.
	/// </summary>
	public static Vector3 Pinch2DefaultPosition(Vector3 pinchPosition)
	{
		Vector3 res = Vector3.zero;
		Camera pinchCamera = GetPinchCamera();
		
		if (pinchCamera) {
			
			Vector3 pinchCameraPoint = pinchCamera.WorldToScreenPoint(pinchPosition);
			
		    // The screen point's depth from the pinch camera is reused as the depth for the main
		    // camera.
		    Vector3 defaultPoint = Camera.main.ScreenToWorldPoint(pinchCameraPoint);
			
		   	res = new Vector3(defaultPoint.x, defaultPoint.y, pinchPosition.z);
		} else {
			
			res = pinchPosition;
		}

		return res;
	} 
	
	/// <summary>
	/// Takes the field by ref so the caller's cache is filled only on the first call that finds it
	/// empty.
	/// </summary>
	public static void LoadPrefabIfNeeded(ref GameObject prefab, string prefabPath) {
		if (!prefab) {
			prefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
		}
	}
	
	public static void PrintStringOnScreen(string msg) {
		// Writes to the GUIText that GS.FindObj returns; with none, nothing happens.
		GUIText msg2D = GS.FindObj<GUIText>();
		if (msg2D) {
			msg2D.text = msg;
		}
	}
	
	/// <summary>
	/// Destroys the game object of every Transform that GS.FindObjs returns.
	/// </summary>
	public static void DeleteAllTransforms() {
		Transform[] allTransforms = GS.FindObjs<Transform>();
		for (int i = 0; i < allTransforms.Length; i++) {
			GameObject.Destroy(allTransforms[i].gameObject);
		}
	}
	
	
	/// <summary>
	/// Plain string equality against each option, so a null first matches a null option.
	/// </summary>
	public static bool StringEqualsAny(string first, string opt1, string opt2, string opt3, string opt4) {
		if (first == opt1 || first == opt2 || first == opt3 || first == opt4) {
			return true;
		}
		return false;
	}
	
	public static bool StringEqualsAny(string first, string opt1, string opt2, string opt3, string opt4, string opt5, string opt6) {
		if (first == opt1 || first == opt2 || first == opt3 || first == opt4 || first == opt5 || first == opt6) {
			return true;
		}
		return false;
	}
	

	
	public static int BoolToInt(bool b) {
		return b ? 1 : 0;
	}
	
	
	public static bool IntToBool(int i) {
		// Any non-zero value, e.g. -1, counts as true.
		return i == 0 ? false : true;
	}
	
	public static Vector3 GetRandomCircleAddition (float pCircleRadius) {
		// Random offset inside a circle of the given radius in the x-y plane, with z 0.
		Vector2 addition2D = UnityEngine.Random.insideUnitCircle * pCircleRadius;
		Vector3 addition = new Vector3(addition2D.x, addition2D.y, 0f);
		return addition;
	}
	
	public static TextAsset loadTextAsset(string path) 
	{
		return (TextAsset)Resources.Load(path, typeof(TextAsset));
	}
	
	public static UnityEngine.Texture2D getDefaultAvatarTexture() {
		Texture2D res = Resources.Load("Social/avatars/AVA01", typeof(Texture2D)) as Texture2D;
		return res;
	}

	/// <summary>
	/// Only records windows; popping does not close or destroy a window.
	/// </summary>
	static Stack<GameObject> windowStack = new Stack<GameObject>();

	public static void AddToStack(GameObject window)
	{
		windowStack.Push(window);
	}

	/// <summary>
	/// Takes the last window off the stack; an empty stack stays empty.
	/// </summary>
	public static void RemoveFromStack()
	{
		if (windowStack.Count > 0)
			windowStack.Pop();
	}

	public static bool WindowStackIsEmpty
	{
		get { return windowStack.Count == 0; }
	}
}
