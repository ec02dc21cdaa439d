/*
 * Fetches a remote settings file of app package names, one per line, and downloads an icon for
 * each. The icons are shown in turn on this object's UI Image, changing every three seconds. The
 * sprite list and the package list are static, so a later instance reuses them and goes straight
 * to the rotation. Each package's first appearance per instance reports one impression. A tap
 * reports a click and opens the store page of the package on show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace TorteTo
{
public class CustomCrossPromo : MonoBehaviour {
	
	/// <summary>
	/// -1 means no icon has been shown yet; verifyTextures advances it before each use.
	/// </summary>
	private int currentPromotionIndex= -1;
	
	private static string platform;

	private string url;
	
	/// <summary>
	/// Static, so these lists outlive this instance and are shared by every instance of the
	/// component.
	/// </summary>
	private static List<string> packages ;
	
	private static List< CustomSprite > promotionalSprites;

	private static bool haltEverything = false;
	
	public string ApplicationPackage;
	/// <summary>
	/// Per instance and created in Start; it records packages already reported as an impression.
	/// </summary>
	private List<string> packageCheck;
	

	/// <summary>
	/// Downloads icons one at a time in list order. A failed download skips that package and moves
	/// on to the next. The app's own package is downloaded but never added, so it does not promote
	/// itself.
	/// </summary>
	private IEnumerator makeTextures(){
			
		for (int i=0; i< packages.Count;i++) 
			{ 
				url="http://crosspromo.example/CrossPromotion/"+platform+"/icons/"+System.Uri.EscapeDataString(packages[i])+".png";
				log(url);
				// A small placeholder; LoadImageIntoTexture replaces its size and contents with
				// the downloaded image.
				Texture2D tex = new Texture2D(4,4, TextureFormat.Alpha8, false);
			
				WWW www = new WWW(url);
				yield return www;
				if (www.error!=null) {
						Debug.Log("Error .. "+ www.error);

					haltEverything=true;
					}else{
					log("Done.."+tex.texelSize);

					if(tex!=null)
						{
							www.LoadImageIntoTexture(tex);

							if(!ApplicationPackage.Equals(packages[i]))
								promotionalSprites.Add(new CustomSprite(tex,packages[i]));
						}
					}
				}
		
		Debug.Log("Promotions"+promotionalSprites.Count);
		log("Packages::"+packages.Count);

		// Rotation starts only after every icon has been tried: first after three seconds, then
		// every three seconds.
		InvokeRepeating("verifyTextures",3,3);
		}

		IEnumerator Start () { 


		// Selects the remote folder used for both the settings file and the icons.
		platform="Android";
		if(promotionalSprites==null){
			promotionalSprites=new List<CustomSprite>();
			}
		packageCheck = new List<string>();

		// A non-empty static list means an earlier instance already loaded the icons, so the
		// download is skipped.
		if (promotionalSprites.Count == 0) {
				
				string URL="http://crosspromo.example/CrossPromotion/"+platform+"/Settings/crossPromo.txt";
				WWW w = new WWW(URL);
				yield return w;
				if (w.error!=null) {
						Debug.Log("Error .. "+ w.error);
						haltEverything=true;
					}else{
						// Splitting on CR and LF separately, with empty entries removed, handles
						// both line endings: "a\r\nb" gives ["a","b"].
						packages =new List<string>(w.text.Split(new[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries));
						if(packages.Count>0){
							StartCoroutine(makeTextures());
									}

							}
			
			}else{
				InvokeRepeating("verifyTextures",3,3);
			}
		

		}

	private void verifyTextures(){
			try
				{
	 						// Wraps around: with three sprites the index runs 0, 1, 2, 0. With an
	 						// empty list it becomes 0, the lookup throws, and the outer catch logs
	 						// it on every tick.
	 						if(  currentPromotionIndex >= promotionalSprites.Count-1)
	 								currentPromotionIndex=-1;

							currentPromotionIndex++;
						

	 							this.GetComponent<Image>().sprite=promotionalSprites[currentPromotionIndex]._sprite;
		 			  		// Opaque white draws the sprite in its own colours at full alpha.
		 			  		this.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
	 						log("verifyTextures "+ currentPromotionIndex +" SIZE"+ promotionalSprites.Count);
				
					
							// Impression reporting errors are swallowed so they cannot stop the
							// rotation.
							try{
									StartCoroutine(updateImpressionsCounter());
								}catch(System.Exception){
									}

					
				
			}
			catch(System.Exception e){
					Debug.Log("Error in verifyTextures:"+e.ToString());
				}
		}

	void log(string msg){
			Debug.Log(msg);
			
		}

	////////////CLick Function

	public void onClick(){
			if(currentPromotionIndex < 0)
				return;
			try{
				// Reports a click for the package at the current index; the store page opens for
				// that same package.
				StartCoroutine(updateClickCounter());
					}catch(System.Exception){
					}

			// Uses the sprite shown last; before the first rotation the index is -1 and a tap does
			// nothing.
			Application.OpenURL("http://play.google.com/store/apps/details?id="+System.Uri.EscapeDataString(promotionalSprites[currentPromotionIndex]._package));

			try{
				ConsoliPELDERIXUtills.logScreen("CustomCrossPromotionClicked");
			}catch(System.Exception){
				
			}
		}


	private 
		IEnumerator updateClickCounter(){
			
		  // The request carries click=1 and impression=0; the reply is awaited but never read.
		  string s="http://crosspromo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+System.Uri.EscapeDataString(promotionalSprites[currentPromotionIndex]._package)+"&click=1&impression=0";
			log(s);

		  WWW www=new WWW (s);
			yield return www;
		
		}


	private 
		IEnumerator updateImpressionsCounter(){
				

			// Reports a package only on its first appearance in this instance, so each full cycle
			// sends at most one impression per package.
			if(!packageCheck.Contains(promotionalSprites[currentPromotionIndex]._package))
				{
				string s="http://crosspromo.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+System.Uri.EscapeDataString(promotionalSprites[currentPromotionIndex]._package)+"&click=0&impression=1";
				log(s);
				



				WWW www=new WWW (s);
				// Recorded before the request completes, so a failed request is not sent again.
				packageCheck.Add(promotionalSprites[currentPromotionIndex]._package);
					yield return www;
					}
		
		}



}


/// <summary>
/// Pairs a sprite with the package name it promotes; the sprite covers the whole texture and has a
/// centred pivot.
/// </summary>
class CustomSprite
	{
		public Sprite _sprite;
		public string _package;

		public CustomSprite(Texture2D tex, string package){
			this._sprite=Sprite.Create(tex, new  Rect(0f,0f,tex.width,tex.height), new Vector2(0.5f, 0.5f));
			this._package=package;
		}
	}
}
