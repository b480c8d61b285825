/*
 * Downloads, caches and applies advertising textures for three groups of stadium banners
 * (boundary, behind the stumps and outfield), and logs impression events for their slot codes.
 * Awake keeps a single instance alive across scene loads, and banner ids and slot codes are kept
 * in PlayerPrefs. GetGroundAdsFromServer posts a request and reads each group's id, image URL,
 * slot names and slot codes from the XML reply. For each group it then either starts a download
 * coroutine or loads the image file saved earlier. All textures land in static CONTROLLER fields,
 * which the Apply methods copy onto the renderers of scene objects found by name, and the greedy
 * and default-banner flags bypass the server path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class LoadGroundBanners : MonoBehaviour {

	/// <summary>
	/// Scene objects looked up by name each time the matching Apply method runs, then given the
	/// current CONTROLLER texture.
	/// </summary>
	private GameObject bottomBanner;
	private GameObject topBanner;
	private GameObject frontStumpSlot1Banner;
	private GameObject frontStumpSlot2Banner;
	private GameObject backStumpSlot1Banner;
	private GameObject backStumpSlot2Banner;
	private GameObject rightOutfieldBanner;
	private GameObject leftOutfieldBanner;
	/// <summary>
	/// Ids parsed from the latest server reply. Each is compared with the id saved in CONTROLLER to
	/// decide whether that group's image must be fetched again.
	/// </summary>
	private int _bannerAdId;
	private int _behindStumpsAdId;
	private int _outFieldAdId;
	/// <summary>
	/// Image URLs from the reply, handed to the download coroutines.
	/// </summary>
	private string _bannerUrl;
	private string  _behindUrl;
	private string _outFieldUrl;
	private string _bannerSlot1;
	private string _bannerSlot2;
	private string _bannerSlot3;
	private string _bannerSlot4;
	private string _behindSlot1;
	private string _behindSlot2;
	private string _outfieldSlot1;
	private string _outfieldSlot2;

	/// <summary>
	/// Inspector-assigned textures used by AssignDefaultTexture when CONTROLLER.loadDefaultBanner
	/// is set.
	/// </summary>
	public Texture2D boundar2D;
	public Texture2D behindStumps2D;
	public Texture2D outfield2D;
	/// <summary>
	/// Event category codes logged per slot by PostToGoogleAnalytics. Values saved in PlayerPrefs
	/// or received from the server replace these initial strings.
	/// </summary>
	private string _bannerSlot1Code = "UA-XXXXXXXX-X";
	private string _bannerSlot2Code = "UA-XXXXXXXX-X";
	private string _bannerSlot3Code = "UA-XXXXXXXX-X";
	private string _bannerSlot4Code = "UA-XXXXXXXX-X";
	private string _behindSlot1Code = "UA-XXXXXXXX-X";
	private string _behindSlot2Code = "UA-XXXXXXXX-X";
	private string _outfieldSlot1Code = "UA-XXXXXXXX-X";
	private string _outfieldSlot2Code = "UA-XXXXXXXX-X";
	// Use this for initialization
	void Awake () {
		// The static CONTROLLER flag makes the first instance the persistent one. Any later copy,
		// for example one placed in a scene that is loaded again, destroys its whole GameObject.
		if(!CONTROLLER.groundBannerController)
		{
			CONTROLLER.groundBannerController = true;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		// With greedy or default banners active, the saved ids and codes are not restored here.
		if( CONTROLLER.isgreedyEnbaled || CONTROLLER.loadDefaultBanner) return;


		// Each key is read only if present. A missing key leaves the CONTROLLER id or the field's
		// initial code unchanged, and nothing is written back here.
		if(PlayerPrefs.HasKey("boundaryBannerId"))
			CONTROLLER.boundaryBannerId = PlayerPrefs.GetInt("boundaryBannerId");
		if(PlayerPrefs.HasKey("behindStumpBannerId"))
			CONTROLLER.behindStumpBannerId = PlayerPrefs.GetInt("behindStumpBannerId");
		if(PlayerPrefs.HasKey("outfieldBannerId"))
			CONTROLLER.outfieldBannerId = PlayerPrefs.GetInt("outfieldBannerId");
		
		if(PlayerPrefs.HasKey("bannerSlot1Code"))
			_bannerSlot1Code = PlayerPrefs.GetString("bannerSlot1Code");
		if(PlayerPrefs.HasKey("bannerSlot2Code"))
			_bannerSlot2Code = PlayerPrefs.GetString("bannerSlot2Code");
		if(PlayerPrefs.HasKey("bannerSlot3Code"))
			_bannerSlot3Code = PlayerPrefs.GetString("bannerSlot3Code");
		if(PlayerPrefs.HasKey("bannerSlot4Code"))
			_bannerSlot4Code = PlayerPrefs.GetString("bannerSlot4Code");
		if(PlayerPrefs.HasKey("behindSlot1Code"))
			_behindSlot1Code = PlayerPrefs.GetString("behindSlot1Code");
		if(PlayerPrefs.HasKey("behindSlot2Code"))
			_behindSlot2Code = PlayerPrefs.GetString("behindSlot2Code");
		if(PlayerPrefs.HasKey("outfieldSlot1Code"))
			_outfieldSlot1Code = PlayerPrefs.GetString("outfieldSlot1Code");
		if(PlayerPrefs.HasKey("outfieldSlot2Code"))
			_outfieldSlot2Code = PlayerPrefs.GetString("outfieldSlot2Code");
	}

	public IEnumerator GetGroundAdsFromServer() 
	{
		// The same flags as Start end the coroutine before any request is made.
		if(CONTROLLER.isgreedyEnbaled || CONTROLLER.loadDefaultBanner) yield break;

		// Unlike Start, a missing key is written from the current value. Later runs then read back
		// the same default, and the id comparison below has a saved value to compare against.
		if(PlayerPrefs.HasKey("boundaryBannerId"))
			CONTROLLER.boundaryBannerId = PlayerPrefs.GetInt("boundaryBannerId");
		else PlayerPrefs.SetInt("boundaryBannerId",CONTROLLER.boundaryBannerId);
		if(PlayerPrefs.HasKey("behindStumpBannerId"))
			CONTROLLER.behindStumpBannerId = PlayerPrefs.GetInt("behindStumpBannerId");
		else PlayerPrefs.SetInt("behindStumpBannerId",CONTROLLER.behindStumpBannerId);
		if(PlayerPrefs.HasKey("outfieldBannerId"))
			CONTROLLER.outfieldBannerId = PlayerPrefs.GetInt("outfieldBannerId");
		else PlayerPrefs.SetInt("outfieldBannerId",CONTROLLER.outfieldBannerId);

		if(PlayerPrefs.HasKey("bannerSlot1Code"))
			_bannerSlot1Code = PlayerPrefs.GetString("bannerSlot1Code");
		else PlayerPrefs.SetString("bannerSlot1Code",_bannerSlot1Code);
		if(PlayerPrefs.HasKey("bannerSlot2Code"))
			_bannerSlot2Code = PlayerPrefs.GetString("bannerSlot2Code");
		else PlayerPrefs.SetString("bannerSlot2Code",_bannerSlot2Code);
		if(PlayerPrefs.HasKey("bannerSlot3Code"))
			_bannerSlot3Code = PlayerPrefs.GetString("bannerSlot3Code");
		else PlayerPrefs.SetString("bannerSlot3Code",_bannerSlot3Code);
		if(PlayerPrefs.HasKey("bannerSlot4Code"))
			_bannerSlot4Code = PlayerPrefs.GetString("bannerSlot4Code");
		else PlayerPrefs.SetString("bannerSlot4Code",_bannerSlot4Code);
		if(PlayerPrefs.HasKey("behindSlot1Code"))
			_behindSlot1Code = PlayerPrefs.GetString("behindSlot1Code");
		else PlayerPrefs.SetString("behindSlot1Code",_behindSlot1Code);
		if(PlayerPrefs.HasKey("behindSlot2Code"))
			_behindSlot2Code = PlayerPrefs.GetString("behindSlot2Code");
		else PlayerPrefs.SetString("behindSlot2Code",_behindSlot2Code);
		if(PlayerPrefs.HasKey("outfieldSlot1Code"))
			_outfieldSlot1Code = PlayerPrefs.GetString("outfieldSlot1Code");
		else PlayerPrefs.SetString("outfieldSlot1Code",_outfieldSlot1Code);
		if(PlayerPrefs.HasKey("outfieldSlot2Code"))
			_outfieldSlot2Code = PlayerPrefs.GetString("outfieldSlot2Code");
		else PlayerPrefs.SetString("outfieldSlot2Code",_outfieldSlot2Code);

		WWWForm form = new WWWForm();

		// The server picks its reply by the posted action field.
		form.AddField("action","getgroundads");
		WWW download = new WWW(CONTROLLER.PHPChallengeURL,form);
		// Suspends the coroutine until the request finishes, successfully or with an error.
		yield return download;
		if(!string.IsNullOrEmpty(download.error))
		{
			// A network error falls back to whatever images were saved by earlier downloads.
			LoadDownloadedBanners();
			
		}

		else
		{

			XMLParser p = new XMLParser();
			XMLNode node = p.Parse(download.text);
			// A reply without a getgroundads element also falls back to the saved images. This
			// covers an empty or unexpected body.
			if(!node.ContainsKey("getgroundads"))
			{
				LoadDownloadedBanners();
				yield break;
			}
			XMLNodeList tempNodes;
			XMLNode tempNode;
			string tempString;
			if(node.ContainsKey("getgroundads"))
			{
				XMLNodeList getgroundAdNodes = (XMLNodeList)node["getgroundads"];
				// Only the first element of each XML list is read, both for the section nodes and
				// for every child value below.
				XMLNode getgroundAdNode = (XMLNode)getgroundAdNodes[0];
				// Sections are optional. A missing section leaves that group's id, URL and codes
				// at their previous values.
				if(getgroundAdNode.ContainsKey("boundaryads"))
				{
					XMLNodeList boundaryAdNodes = (XMLNodeList)getgroundAdNode["boundaryads"];
					XMLNode boundaryAdNode = (XMLNode)boundaryAdNodes[0];
					tempNodes = (XMLNodeList)boundaryAdNode["id"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					// int.Parse throws a FormatException if the id text is not an integer. That
					// ends this coroutine before any image is handled.
					_bannerAdId = int.Parse(tempString);
					tempNodes = (XMLNodeList)boundaryAdNode["imgurl"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerUrl = tempString;
					tempNodes = (XMLNodeList)boundaryAdNode["slot1name"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerSlot1 = tempString;
					tempNodes = (XMLNodeList)boundaryAdNode["slot2name"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerSlot2 = tempString;
					tempNodes = (XMLNodeList)boundaryAdNode["slot3name"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerSlot3 = tempString;
					tempNodes = (XMLNodeList)boundaryAdNode["slot4name"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerSlot4 = tempString;
					// Codes from the reply overwrite the in-memory values at once. They reach
					// PlayerPrefs only after the boundary image downloads successfully.
					tempNodes = (XMLNodeList)boundaryAdNode["slot1code"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerSlot1Code = tempString;
					tempNodes = (XMLNodeList)boundaryAdNode["slot2code"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerSlot2Code = tempString;
					tempNodes = (XMLNodeList)boundaryAdNode["slot3code"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerSlot3Code = tempString;
					tempNodes = (XMLNodeList)boundaryAdNode["slot4code"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_bannerSlot4Code = tempString;
				}
				// Behind-stumps ads have two slots, so only two names and two codes are read.
				if (getgroundAdNode.ContainsKey ("behindstumpads")) {
					XMLNodeList behindStumpsNode = (XMLNodeList)getgroundAdNode["behindstumpads"];
					XMLNode behindStumpsNodestr = (XMLNode)behindStumpsNode[0];
					tempNodes = (XMLNodeList)behindStumpsNodestr["id"];
					tempNode = (XMLNode)tempNodes [0];
					tempString = tempNode ["_text"] as string;
					_behindStumpsAdId = int.Parse (tempString);
					tempNodes = (XMLNodeList)behindStumpsNodestr ["imgurl"];
					tempNode = (XMLNode)tempNodes [0];
					tempString = tempNode ["_text"] as string;
					_behindUrl = tempString;
					tempNodes = (XMLNodeList)behindStumpsNodestr ["slot1name"];
					tempNode = (XMLNode)tempNodes [0];
					tempString = tempNode ["_text"] as string;
					_behindSlot1 = tempString;
					tempNodes = (XMLNodeList)behindStumpsNodestr ["slot2name"];
					tempNode = (XMLNode)tempNodes [0];
					tempString = tempNode ["_text"] as string;
					_behindSlot2 = tempString;
					tempNodes = (XMLNodeList)behindStumpsNodestr ["slot1code"];
					tempNode = (XMLNode)tempNodes [0];
					tempString = tempNode ["_text"] as string;
					_behindSlot1Code = tempString;
					tempNodes = (XMLNodeList)behindStumpsNodestr ["slot2code"];
					tempNode = (XMLNode)tempNodes [0];
					tempString = tempNode ["_text"] as string;
					_behindSlot2Code = tempString;
				}
				// The outfield section mirrors the behind-stumps one: id, URL, two slot names and
				// two codes.
				if(getgroundAdNode.ContainsKey("outfieldads"))
				{
					XMLNodeList outfieldAdNodes = (XMLNodeList)getgroundAdNode["outfieldads"];
					XMLNode outfieldAdNode = (XMLNode)outfieldAdNodes[0];
					tempNodes = (XMLNodeList)outfieldAdNode["id"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_outFieldAdId = int.Parse(tempString);
					tempNodes = (XMLNodeList)outfieldAdNode["imgurl"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_outFieldUrl = tempString;
					tempNodes = (XMLNodeList)outfieldAdNode["slot1name"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_outfieldSlot1 = tempString;
					tempNodes = (XMLNodeList)outfieldAdNode["slot2name"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_outfieldSlot2 = tempString;
					tempNodes = (XMLNodeList)outfieldAdNode["slot1code"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_outfieldSlot1Code = tempString;
					tempNodes = (XMLNodeList)outfieldAdNode["slot2code"];
					tempNode = (XMLNode)tempNodes[0];
					tempString = tempNode["_text"] as string;
					_outfieldSlot2Code = tempString;
				}
			}

			// An id of 1 skips this group entirely: no download and no cached load. Otherwise a
			// new id or a missing cache file triggers a download. Example: saved id 5 and reply id
			// 7 downloads; saved 7 and reply 7 with the file present loads the cached JPG.
			if(_bannerAdId != 1)
			{
				bool downloadBoundaryImage;
				if(CONTROLLER.boundaryBannerId != _bannerAdId)
				{
					downloadBoundaryImage = true;
				}
				else if(!ImageSaver.FileExists("BoundaryAdsBannerImage"))
				{
					downloadBoundaryImage = true;
				}
				else
				{
					downloadBoundaryImage = false;
				}

				if(downloadBoundaryImage)
				{
					// The download runs as a separate coroutine, so this method can finish before
					// the texture is replaced.
					StartCoroutine(LoadBoundaryBanners(_bannerUrl));
				}
				else
				{
					// The extension must match the one used when saving: JPG for boundary, PNG for
					// the other two groups.
					CONTROLLER.boundaryAdsTexture2D = ImageSaver.RetriveTexture("BoundaryAdsBannerImage","JPG");
				}

			}
			// Same decision as for the boundary group, using the behind-stumps id and its cache
			// file.
			if(_behindStumpsAdId != 1)
			{
				bool downloadBehindStumpsImage;
				
				if(CONTROLLER.behindStumpBannerId != _behindStumpsAdId)
				{
					downloadBehindStumpsImage = true;
				}
				else if(!ImageSaver.FileExists("BehindStumpAdsBannerImage"))
				{
					downloadBehindStumpsImage = true;
				}
				else
				{
					downloadBehindStumpsImage = false;
				}
				
				if(downloadBehindStumpsImage)
				{
					StartCoroutine(LoadBehindStumpBanners(_behindUrl));
				}
				else
				{
					CONTROLLER.behindStumpAdsTexture2D = ImageSaver.RetriveTexture("BehindStumpAdsBannerImage","PNG");
				}
			}
			// Same decision again for the outfield group, with its PNG cache file.
			if(_outFieldAdId != 1 )
			{
				bool downloadOutfieldImage;
				if(CONTROLLER.outfieldBannerId != _outFieldAdId)
				{
					downloadOutfieldImage = true;
				}
				else if(!ImageSaver.FileExists("OutfieldAdsBannerImage"))
				{
					downloadOutfieldImage = true;
				}
				else
				{
					downloadOutfieldImage = false;
				}
				
				if(downloadOutfieldImage)
				{
					StartCoroutine(LoadOutfieldBanners(_outFieldUrl));
				}
				else
				{
					CONTROLLER.outfieldAdsTexture2D = ImageSaver.RetriveTexture("OutfieldAdsBannerImage","PNG");
				}
			}
		}
	}

	/// <summary>
	/// Loads whichever of the three cached files exist. A group with no file keeps its current
	/// CONTROLLER texture, which may still be null.
	/// </summary>
	void LoadDownloadedBanners()
	{
		if(ImageSaver.FileExists("BoundaryAdsBannerImage"))
		{
			CONTROLLER.boundaryAdsTexture2D = ImageSaver.RetriveTexture("BoundaryAdsBannerImage","JPG");
		}
		if(ImageSaver.FileExists("BehindStumpAdsBannerImage"))
		{
			CONTROLLER.behindStumpAdsTexture2D = ImageSaver.RetriveTexture("BehindStumpAdsBannerImage","PNG");
		}
		if(ImageSaver.FileExists("OutfieldAdsBannerImage"))
		{
			CONTROLLER.outfieldAdsTexture2D = ImageSaver.RetriveTexture("OutfieldAdsBannerImage","PNG");
		}
	}

	/// <summary>
	/// Sets the Inspector textures and applies all three groups at once. Unlike ApplyBannerImages,
	/// it ignores the id-1 checks.
	/// </summary>
	public void AssignDefaultTexture()
	{
		CONTROLLER.boundaryAdsTexture2D = boundar2D;
		CONTROLLER.behindStumpAdsTexture2D = behindStumps2D;
		CONTROLLER.outfieldAdsTexture2D = outfield2D;
		ApplyBoundaryBannerImages ();
		ApplyBehindStumpBannerImages ();
		ApplyOutfieldBannerImages ();

	}
	
	/// <summary>
	/// A null or empty URL makes the coroutine end without changing anything.
	/// </summary>
	IEnumerator LoadBoundaryBanners(string _URL)
	{
		
		//if the URL is defined and is not empty then download the texture from the URL
		if(_URL != null && _URL != string.Empty)
		{
			///Load the image form the URL
			WWW www = new WWW(_URL);
			yield return www;
			
			// After the yield this is expected to be true. The error check below decides whether
			// the result is used.
			if(www.isDone)
			{
				if(www.error == null || www.error == string.Empty)
				{
					// The texture is sized from the downloaded image, then filled by
					// LoadImageIntoTexture.
					CONTROLLER.boundaryAdsTexture2D = new Texture2D(www.texture.width, www.texture.height,TextureFormat.ARGB32,false); 
					//Load the new texture
					www.LoadImageIntoTexture(CONTROLLER.boundaryAdsTexture2D);
					// The image is written to disk before the id is saved. A later run can then
					// find the file when the ids match.
					ImageSaver.SaveTexture(CONTROLLER.boundaryAdsTexture2D,"BoundaryAdsBannerImage","JPG");
					// The id and slot codes are saved only on success. After a failed download the
					// old id stays, so the next check sees a mismatch and downloads again.
					CONTROLLER.boundaryBannerId = _bannerAdId;
					PlayerPrefs.SetInt("boundaryBannerId",CONTROLLER.boundaryBannerId);
					
					PlayerPrefs.SetString("bannerSlot1Code",_bannerSlot1Code);
					PlayerPrefs.SetString("bannerSlot2Code",_bannerSlot2Code);
					PlayerPrefs.SetString("bannerSlot3Code",_bannerSlot3Code);
					PlayerPrefs.SetString("bannerSlot4Code",_bannerSlot4Code);
					// The in-memory texture is replaced by the copy read back from the saved JPG,
					// so later use matches what a cached load would give.
					CONTROLLER.boundaryAdsTexture2D = ImageSaver.RetriveTexture("BoundaryAdsBannerImage","JPG");
				}
			}	
			// The request is disposed whether or not the download succeeded.
			www.Dispose();
			www = null;
		}
	}

	/// <summary>
	/// Same flow as LoadBoundaryBanners, but saved as PNG, and it persists the behind-stumps id
	/// with its two slot codes.
	/// </summary>
	IEnumerator LoadBehindStumpBanners(string _URL)
	{
		
		//if the URL is defined and is not empty then download the texture from the URL
		if(_URL != null && _URL != string.Empty)
		{
			///Load the image form the URL
			WWW www = new WWW(_URL);
			yield return www;
			
			if(www.isDone)
			{
				if(www.error == null || www.error == string.Empty)
				{
					CONTROLLER.behindStumpAdsTexture2D = new Texture2D(www.texture.width, www.texture.height,TextureFormat.ARGB32,false); 
					//Load the new texture
					www.LoadImageIntoTexture(CONTROLLER.behindStumpAdsTexture2D);
					ImageSaver.SaveTexture(CONTROLLER.behindStumpAdsTexture2D,"BehindStumpAdsBannerImage","PNG");
					
					CONTROLLER.behindStumpBannerId = _behindStumpsAdId;
					PlayerPrefs.SetInt("behindStumpBannerId",CONTROLLER.behindStumpBannerId);
					PlayerPrefs.SetString("behindSlot1Code",_behindSlot1Code);
					PlayerPrefs.SetString("behindSlot2Code",_behindSlot2Code);
					CONTROLLER.behindStumpAdsTexture2D = ImageSaver.RetriveTexture("BehindStumpAdsBannerImage","PNG");
				}
			}	
			www.Dispose();
			www = null;
		}
	}

	/// <summary>
	/// Same flow again for the outfield image, saving PNG and persisting the outfield id and its
	/// two slot codes.
	/// </summary>
	IEnumerator LoadOutfieldBanners(string _URL)
	{
		//if the URL is defined and is not empty then download the texture from the URL
		if(_URL != null && _URL != string.Empty)
		{
			///Load the image form the URL
			WWW www = new WWW(_URL);
			yield return www;
			
			if(www.isDone)
			{
				if(www.error == null || www.error == string.Empty)
				{
					CONTROLLER.outfieldAdsTexture2D = new Texture2D(www.texture.width, www.texture.height,TextureFormat.ARGB32,false); 
					//Load the new texture
					www.LoadImageIntoTexture(CONTROLLER.outfieldAdsTexture2D);
					ImageSaver.SaveTexture(CONTROLLER.outfieldAdsTexture2D,"OutfieldAdsBannerImage","PNG");
					CONTROLLER.outfieldBannerId = _outFieldAdId;
					PlayerPrefs.SetInt("outfieldBannerId",CONTROLLER.outfieldBannerId);
					PlayerPrefs.SetString("outfieldSlot1Code",_outfieldSlot1Code);
					PlayerPrefs.SetString("outfieldSlot2Code",_outfieldSlot2Code);
					CONTROLLER.outfieldAdsTexture2D = ImageSaver.RetriveTexture("OutfieldAdsBannerImage","PNG");
				}
			}	
			www.Dispose();
			www = null;
		}
	}

	/// <summary>
	/// The default-banner flag is checked first, so it wins over the greedy flag. Greedy mode
	/// applies nothing at all.
	/// </summary>
	public void ApplyBannerImages()
	{
	if(CONTROLLER.loadDefaultBanner)
		{
			AssignDefaultTexture();
			return;
		}
	if(CONTROLLER.isgreedyEnbaled)
			return;
		if(!CONTROLLER.isgreedyEnbaled)
		{
			// Reloads textures from disk, so images downloaded since the last call are picked up.
			LoadDownloadedBanners ();
		}
		// Groups whose saved id is 1 keep whatever texture their scene objects already have.
		if(CONTROLLER.boundaryBannerId != 1)
			ApplyBoundaryBannerImages();
		if(CONTROLLER.behindStumpBannerId != 1)
			ApplyBehindStumpBannerImages();
		if(CONTROLLER.outfieldBannerId != 1)
			ApplyOutfieldBannerImages();

	}


	/// <summary>
	/// Requires scene objects named BottomAdBanner and TopAdBanner, each with a Renderer. Both
	/// receive the same boundary texture, and a null texture skips the lookup.
	/// </summary>
	public void ApplyBoundaryBannerImages()
	{
		if(CONTROLLER.boundaryAdsTexture2D != null)
		{
			bottomBanner = GameObject.Find("BottomAdBanner");
			topBanner = GameObject.Find("TopAdBanner");
			bottomBanner.GetComponent<Renderer>().material.mainTexture = CONTROLLER.boundaryAdsTexture2D;
			topBanner.GetComponent<Renderer>().material.mainTexture = CONTROLLER.boundaryAdsTexture2D;
		}

	}

	/// <summary>
	/// All four stump banner objects, front and back, share one behind-stumps texture.
	/// </summary>
	public void ApplyBehindStumpBannerImages()
	{
		if(CONTROLLER.behindStumpAdsTexture2D != null)
		{
			frontStumpSlot1Banner = GameObject.Find("FrontStumpSlot1Banner");
			frontStumpSlot2Banner = GameObject.Find("FrontStumpSlot2Banner");
			backStumpSlot1Banner = GameObject.Find("BackStumpSlot1Banner");
			backStumpSlot2Banner = GameObject.Find("BackStumpSlot2Banner");
			frontStumpSlot1Banner.GetComponent<Renderer>().material.mainTexture = CONTROLLER.behindStumpAdsTexture2D;
			frontStumpSlot2Banner.GetComponent<Renderer>().material.mainTexture = CONTROLLER.behindStumpAdsTexture2D;
			backStumpSlot1Banner.GetComponent<Renderer>().material.mainTexture = CONTROLLER.behindStumpAdsTexture2D;
			backStumpSlot2Banner.GetComponent<Renderer>().material.mainTexture = CONTROLLER.behindStumpAdsTexture2D;
		}
	}

	/// <summary>
	/// Both outfield objects receive the same texture. A null texture leaves them unchanged.
	/// </summary>
	public void ApplyOutfieldBannerImages()
	{
		if(CONTROLLER.outfieldAdsTexture2D != null)
		{
			rightOutfieldBanner = GameObject.Find("RightOutfieldBanner");
			leftOutfieldBanner = GameObject.Find("LeftOutfieldBanner");
			rightOutfieldBanner.GetComponent<Renderer>().material.mainTexture = CONTROLLER.outfieldAdsTexture2D;
			leftOutfieldBanner.GetComponent<Renderer>().material.mainTexture = CONTROLLER.outfieldAdsTexture2D;

		}
	}

	/// <summary>
	/// Logs one impression per visible slot. The two behind-stumps codes are logged twice, once
	/// under keeper labels and once under bowler labels, matching the four stump banners that share
	/// one texture.
	/// </summary>
	public void PostToGoogleAnalytics()
	{
		GoogleAnalytics.instance.LogEvent(_bannerSlot1Code,"Impression","BoundarySlot1");
		GoogleAnalytics.instance.LogEvent(_bannerSlot2Code,"Impression","BoundarySlot2");
		GoogleAnalytics.instance.LogEvent(_bannerSlot3Code,"Impression","BoundarySlot3");
		GoogleAnalytics.instance.LogEvent(_bannerSlot4Code,"Impression","BoundarySlot4");
		GoogleAnalytics.instance.LogEvent(_behindSlot1Code,"Impression","BehindKeeperSlot1");
		GoogleAnalytics.instance.LogEvent(_behindSlot2Code,"Impression","BehindKeeperSlot2");
		GoogleAnalytics.instance.LogEvent(_behindSlot1Code,"Impression","BehindBowlerSlot1");
		GoogleAnalytics.instance.LogEvent(_behindSlot2Code,"Impression","BehindBowlerSlot2");
		GoogleAnalytics.instance.LogEvent(_outfieldSlot1Code,"Impression","LeftOutfieldSlot");
		GoogleAnalytics.instance.LogEvent(_outfieldSlot2Code,"Impression","RightOutfieldSlot");

	}
}
