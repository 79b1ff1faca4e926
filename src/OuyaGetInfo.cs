/*
 * Tracks whether the game is unlocked through the OuyaSDK purchase service, and stores the
 * player's username. Start runs two coroutines that wait for purchase setup and then request
 * receipts and gamer info, and the SDK answers through the listener methods. A matching receipt or
 * purchase unlocks the game and stores 7 under GameUnlocked, while a receipt list without it
 * resets that value to 0. When receipts fail, or none arrive within three seconds, a stored 7
 * alone restores the unlock.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class OuyaGetInfo : MonoBehaviour, OuyaSDK.IJoystickCalibrationListener, OuyaSDK.IFetchGamerInfoListener, OuyaSDK.IGetProductsListener, OuyaSDK.IPurchaseListener, OuyaSDK.IGetReceiptsListener
{
	public const string productId = "FOTONICA";
	
	public static bool GameUnlocked() {
		return gameUnlocked;
	}
	private static bool gameUnlocked;

	private static bool receiptReceived;

	public static string userId = string.Empty;

	private List<OuyaSDK.Product> m_products = new List<OuyaSDK.Product>();
	private List<OuyaSDK.Receipt> m_receipts = new List<OuyaSDK.Receipt>();

	public void Awake() {
		gameUnlocked = true;
	}

	public void Start() {
		StartCoroutine(GetReceiptList());
		StartCoroutine(GetUsername());
	}

	/// <summary>
	/// Yields one frame at a time until purchase setup is complete.
	/// </summary>
	public static IEnumerator GetReceiptList(){
		while(!OuyaSDK.isIAPInitComplete()){
			yield return true;
		}

		OuyaSDK.requestReceiptList();

		// receiptReceived is set by either receipt callback and never cleared, so this fallback
		// runs only while no reply has ever arrived.
		yield return new WaitForSeconds(3.0f);

		if(!receiptReceived) 
			if(PlayerPrefs.GetInt("GameUnlocked",0)==7) {
				UnlockGame();
			}		
	}

	public static IEnumerator GetUsername(){
		while(!OuyaSDK.isIAPInitComplete()){
			yield return true;
		}

		OuyaSDK.fetchGamerInfo();
	}

	private IEnumerator CheckConnection()
	{


		string my_url="http://www.goole.com";
		
		
		WWW hs_get = new WWW(my_url);
		
		yield return hs_get;
		
		// check for errors
		if (hs_get.error != null)
		{
					Debug.Log("no connection");
					if(PlayerPrefs.GetInt("GameUnlocked",0)==7) {
						UnlockGame();
					}
		}else {
	

			bool found=false;
			foreach (OuyaSDK.Receipt r in m_receipts) {
				if(r.identifier==productId) {
					found=true;
				}
			}

			if(!found) {
				Debug.Log("reset game unlock");
				PlayerPrefs.SetInt("GameUnlocked",0);
			}
		}
		
	}

	/// <summary>
	/// 7 is the value this class checks for when it restores the unlock without receipts.
	/// </summary>
	public static void UnlockGame(){
		Debug.Log("UnlockGame");
		gameUnlocked = true;
		PlayerPrefs.SetInt("GameUnlocked",7);
	}

	public void OuyaGetProductsOnSuccess( System.Collections.Generic.List<OuyaSDK.Product> products )
	{
		Debug.Log("OuyaGetProductsOnSuccess");
		
		m_products.Clear();
		
		foreach( OuyaSDK.Product p in products )
		{
			m_products.Add( p );
			Debug.Log(p.name +" "+p.priceInCents);
		}
	}

	public void OuyaGetProductsOnFailure( int errorCode, string errorMessage )
	{
		Debug.LogError( string.Format( "OuyaGetProductsOnFailure: error={0} errorMessage={1}", errorCode, errorMessage ) );
	}
	
	public void OuyaGetProductsOnCancel() {
		Debug.LogError( "OuyaGetProductsOnCancel:" );
	}

	public void OuyaPurchaseOnSuccess( OuyaSDK.Product product ) {
		Debug.Log( "OuyaPurchaseOnSuccess: "+product.name );
			
		// Only the product matching productId unlocks the game; a stored SIDEA value above 3 is
		// then lowered to 3.
		if(product.identifier==productId){
			UnlockGame();
			if(PlayerPrefs.GetInt("SIDEA",0)>3)
				PlayerPrefs.SetInt("SIDEA",3);	
		}
	}
	
	public void OuyaPurchaseOnFailure( int errorCode, string errorMessage )
	{
		Debug.LogError( string.Format( "OuyaPurchaseOnFailure: error={0} errorMessage={1}", errorCode, errorMessage ) );
		// A failed or cancelled purchase asks for receipts again, so an earlier purchase can still
		// unlock the game.
		StartCoroutine(GetReceiptList());
	}
	
	public void OuyaPurchaseOnCancel()
	{
		Debug.LogError( "OuyaPurchaseOnCancel:" );
		StartCoroutine(GetReceiptList());
	}

	

	//IGetReceiptsListener
	public void OuyaGetReceiptsOnSuccess( List<OuyaSDK.Receipt> receipts ) {
		bool found=false;
		
		receiptReceived = true;

		// The list is replaced, not merged, and the unlock follows from it alone, so a list
		// without productId resets the saved value.
		m_receipts.Clear();
		
		foreach( OuyaSDK.Receipt p in receipts )
		{
			m_receipts.Add( p );
			if(p.identifier==productId) {
				found=true;
			}
		}

		if(found) {
			UnlockGame();
		} else {
			Debug.Log("reset game unlock");
			PlayerPrefs.SetInt("GameUnlocked",0);
		}

	}
	
	public void OuyaGetReceiptsOnFailure( int errorCode, string errorMessage )
	{
		// Marking a reply as received keeps GetReceiptList's timeout from acting as well; the
		// saved value is the fallback here.
		receiptReceived = true;
		Debug.LogError( string.Format( "OuyaGetReceiptsOnFailure: error={0} errorMessage={1}", errorCode, errorMessage ) );
		
		if(PlayerPrefs.GetInt("GameUnlocked",0)==7) {
			UnlockGame();
		}
	}
	
	public void OuyaGetReceiptsOnCancel() {
		Debug.LogError( "OuyaGetReceiptsOnCancel:" );
	}


	public void OuyaFetchGamerInfoOnSuccess( string uuid, string username )
	{
		Debug.LogError( "OuyaFetchGamerUUIDOnSuccess: "+username );
		// Only the username is kept; the uuid is not stored.
		userId = username;
	}
	
	public void OuyaFetchGamerInfoOnFailure( int errorCode, string errorMessage )
	{
		Debug.LogError( "OuyaFetchGamerInfoOnFailure:" );
	}
	
	public void OuyaFetchGamerInfoOnCancel()
	{
		Debug.LogError( "OuyaFetchGamerInfoOnCancel:" );
	}

	public void OuyaOnJoystickCalibration()
	{
		string log = "OuyaOnJoystickCalibration ";
		for( int i = 0; i < OuyaSDK.Joysticks.Length; ++i ) {
			log += OuyaSDK.Joysticks[ i ] + " ";
		}
		Debug.Log( log );
	}
}
