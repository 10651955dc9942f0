using UnityEngine;
using System.Collections.Generic;

public class GameStore : MonoBehaviour
{
	public UIButton buttonBuy;
	public UIButton buttonCancel;
	public SpriteText textTitle;
	public SpriteText textPrice;
	public SpriteText[] textAreas;
	
	public float positionYOpen;
	public float positionYClosed = 160;

	public GameObject loaderSpinner;

	public int descriptionTextRowLength = 30;
	
	public static GameStore Instance;
	
	private GameStoreState storeState;
	public List<ProductMeta> products;
	private ProductMeta currentProduct;

	public bool purchaseProcessCompleted = true;

	/** Ask code if CURRENT PURCHASE PROCESS id completely FINISHED */
	public bool IsPurchaseCompleted {
		get {
			return purchaseProcessCompleted;
		}
	}

	public bool IsHidden {
		get {
			if (storeState == GameStoreState.STORE_HIDDEN) {
				return true;
			} else {
				return false;
			}
		}
	}
	
	public bool IsStoreProcessComplete {
		get {
			if (IsPurchaseCompleted && IsHidden) {
				return true;
			} else {
				return false;
			}
		}
	}
	
	public void Awake() {
		if (Instance != null && this != Instance) 
		{
			Destroy(this);
			return;
		}
		
		Instance = this;
		
		iPhoneKeyboard.autorotateToLandscapeLeft = true;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		
		products = new List<ProductMeta>();
		LoadProducts();
		
		if (products.Count > 0) {
			currentProduct = products[0];
		}
		
		HideLoader();
		
		LoadProduct("tracks"); // Preloads DEFAULT text position Track
	}
	
	public void Start() {
		storeState = GameStoreState.STORE_HIDDEN;
		LoadControls();
	}
	
	private void OnEnable()
	{
		ProductPurchase.purchaseFailedEvent += purchaseFailed;
		ProductPurchase.purchaseCancelledEvent += purchaseCancelled;
		ProductPurchase.purchaseSuccessfulEvent += purchaseSuccessful;
	}
	
	private void OnDisable()
	{
		ProductPurchase.purchaseFailedEvent -= purchaseFailed;
		ProductPurchase.purchaseCancelledEvent -= purchaseCancelled;
		ProductPurchase.purchaseSuccessfulEvent -= purchaseSuccessful;
	}
	
	/** Load Particular product from list of products */
	public void LoadProduct(string productId) {
		LoadProducts();
		LogUtil.Log("GameStore::LoadProducts productId:" + productId);
		if (!string.IsNullOrEmpty(productId)) {
			foreach (ProductMeta meta in products) {
				if (meta.productId.ToLower() == productId.ToLower()) {
					LogUtil.Log("GameStore::LoadProducts PRODUCT FOUND");
					currentProduct = meta;
					DrawCurrentProductMeta();
					break;
				}
			}
		}
	}
	
	/** Returns the first line of a string split by the description row length */
	public string GetStringTrimmed(string longString) {
		string res = longString;
		if (!string.IsNullOrEmpty(res)) {
			List<string> lines = SplitStringAcrossLines(longString, this.descriptionTextRowLength);
			if (lines.Count > 0) {
				res = lines[0];
			}
		}
		return res;
	}
	
	/** Splits one String into LINES */
	public List<string> SplitStringAcrossLines(string fullString, int maxStringLength) {
		List<string> lines = new List<string>();
		string[] strings = fullString.Split(' ');
		int cumulatedLength = 0;
		string newString = string.Empty;
		
		foreach (string fragment in strings) {
			cumulatedLength += fragment.Length + 1; // +1 adds Trailing Space for rendering word separation
			if (cumulatedLength >= maxStringLength) {
				// Limit reached, store current modified Line
				lines.Add(newString);
				newString = string.Empty;
				cumulatedLength = fragment.Length + 1;
			}
			// Cumulate current line
			newString += fragment + " ";
		}
		
		if (!string.IsNullOrEmpty(newString)) {
			// Store last Line
			lines.Add(newString);
		}
		return lines;
	}
	
	/** Updates GUI parts based on current product meta and pre splitted String SpriteText object */
	private void DrawCurrentProductMeta() {
		if (currentProduct != null) {
			textTitle.Text = GetStringTrimmed(currentProduct.title);
			textPrice.Text = currentProduct.productPrice;
			string productInfoText = currentProduct.description;
			if (string.IsNullOrEmpty(productInfoText)) {
				productInfoText = currentProduct.title;
			}

			LogUtil.Log( "DrawCurrentProductMeta description:" + productInfoText );

			List<string> contents = SplitStringAcrossLines(productInfoText, this.descriptionTextRowLength);
			foreach (string line in contents) {
				LogUtil.Log("DrawCurrentProductMeta line:" + line);
			}
			
			for (int i = 0; i < textAreas.Length; i++) {
				textAreas[i].Text = string.Empty;
			}
			for (int i = 0; i < textAreas.Length; i++) {
				if (contents.Count > i) {
					textAreas[i].Text = contents[i];
				}
			}
		}
	}
	
	/** Loads products from a static resource called "productList.json" */
	private void LoadProducts() {
		if (products.Count == 0) {
			TextAsset textAsset = Resources.Load( "productList.json", typeof( TextAsset ) ) as TextAsset;			
			if (textAsset != null) {
				LogUtil.Log("GameStore::LoadProducts() data:" + textAsset);
				products = JsonMapper.ToObject<List<ProductMeta>>(textAsset.text);
				LogUtil.Log("GameStore::LoadProducts() count:" + products.Count);
			}
		}
	}
	
	/** Sets GUI control hooks */
	private void LoadControls() {
		if ( buttonBuy != null ) {
			buttonBuy.SetInputDelegate(new EZInputDelegate(BuyButtonDown));
		}
		if ( buttonCancel != null ) {
			buttonCancel.SetInputDelegate(new EZInputDelegate(CancelButtonDown));
		}
	}
	
	private void ShowLoader() {

	}

	private void HideLoader() {

	}
	   
	   
	//	PURCHASED SCREEN EVENTS
	private void purchaseFailed(string error) { //event fired when the purchase is failed
		HideLoader();
		LogUtil.Log("purchase failed with error: " + error);
		
		purchaseProcessCompleted = true;
	}

	private void purchaseCancelled(string error) { //event fired when user cancel the purchase
		HideLoader();
		LogUtil.Log("purchase cancelled with error: " + error);
		
		purchaseProcessCompleted = true;
	}
	
	/*
	 * event fired when purchase is successful
	 * @param productIdentifier product identifier
	 * @param receipt purchase receipt
	 * @param quantity total purchased quantity
	 */
	private void purchaseSuccessful(string productIdentifier, string receipt, int quantity) {
		LogUtil.Log("SCREEN purchased product: " + productIdentifier + ", quantity: " + quantity);
		SetContentAccessPermissions(productIdentifier);
	}	

	/** Unlocks a product premium content */
	public void SetContentAccessPermissions(string productId) {
		string key = currentProduct.productId.Replace("_", "-");
		//key containts the product category name
		string actualId = key;
		string kind = string.Empty;
		if (key.Contains("-")) {
			actualId = key.Split('-')[0];
			kind = key.Split('-')[1]; //this is used for colors to identify which package of color the user got
		}
		
		LogUtil.Log("GameStore::SetContentAccessPermissions purchaseId :" + key);
		LogUtil.Log("GameStore::SetContentAccessPermissions kind :" + kind);
		
		if (key == "tracks") {
		} else if (actualId.StartsWith("graphics")) {
			LogUtil.Log("GameStore::SetContentAccessPermissions kind: graphics-" + kind);
		} else if (actualId.StartsWith("performance")) {
			LogUtil.Log("GameStore::SetContentAccessPermissions kind: performance-" + kind);
		}
		
		HideLoader();
		
		purchaseProcessCompleted = true;
	}
	   
	/** Generates Purchase request for current product id */
	public void PurchaseCurrentProduct() {
		if (currentProduct != null && !string.IsNullOrEmpty(currentProduct.productId)) {
			purchaseProcessCompleted = false;
			
			ShowLoader();
			
			ProductPurchase.Instance.PurchaseProduct(currentProduct.productId, 1);
		}	
		HideDialog();
	}
	
	/** Toggles between visible and non-visible */
	public void ToggleDialog() {
		if (storeState == GameStoreState.STORE_HIDDEN) {
			ShowDialog();
		} else {
			HideDialog();
		}
	}
	
	/** Moves store from hidden to visible */
	public void ShowDialog() {
		LoadProducts();
		iTween.MoveTo(gameObject, iTween.Hash("y", positionYOpen));
		SetStateShowing();
	}
	
	/** Moves store from visible to hidden */
	public void HideDialog() {
		iTween.MoveTo(gameObject, iTween.Hash("y", positionYClosed, "oncomplete", "SetStateHidden"));
	}
	
	/** Updates state variable */
	public void SetStateShowing() {
		storeState = GameStoreState.STORE_SHOWING;
	}
	
	/** Updates state variable */
	public void SetStateHidden() {
		storeState = GameStoreState.STORE_HIDDEN;
	}
	
	/** Checks for Buy control hit */
	private void BuyButtonDown( ref POINTER_INFO info )
	{
		if( info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{		
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_1);
			PurchaseCurrentProduct();
		}
	}
	 
	/** Checks for Cancel control hit */
	private void CancelButtonDown( ref POINTER_INFO info )
	{
		if( info.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			GameAudio.PlayEffect(GameAudioEffects.audio_effect_ui_button_2);
			HideDialog();
		}
	}
}
