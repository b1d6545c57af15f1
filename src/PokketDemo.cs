/*
 * Bridges the game to an Android Java handler class for reward videos, free and pending coins, and
 * user profile data. Start keeps the object across scene loads and caches the handler's singleton
 * in jo. Each public method fetches that singleton again through its static instance method and
 * calls one Java method by name, passing its argument unchanged. Coins come back as a string
 * through coinsResponseListener, which stores them in coinsEarned.
 */
using UnityEngine;


public class PokketDemo : MonoBehaviour {

	public int coinsEarned;
	
	AndroidJavaClass jc ;
	AndroidJavaObject jo ;
	public bool showadsorNot;

    float randomvalue;

    public bool showCoinsEarnedPopup;

    /// <summary>
    /// Found lazily on first access and then cached; stays null if no PokketDemo exists, and the
    /// search runs again on the next access.
    /// </summary>
    private static PokketDemo _instance = null;
    public static PokketDemo SharedInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PokketDemo)) as PokketDemo;
            }

            return _instance;
        }
    }
	// Use this for initialization
    void Awake() 
    {
        
    }
	void Start () {


        // Keeps this object, and its cached handler reference, alive when scenes change.
        DontDestroyOnLoad(gameObject);
        
        jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		// The current activity is fetched, but jo is overwritten with the handler instance just
		// below.
		jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");

		
		// Only the class wrapper is disposed at the end of the using block; the instance object
		// kept in jo is a separate object.
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject>("instance");
		}
		
		coinsEarned = 0;
		
        
	
	}
	
	public void coinsResponseListener(string coinsText)
	{
        print("coins Earned jordan" + coinsText);

        // int.Parse throws on null, non-numeric or out-of-range text, e.g. "25" gives 25 but "25
        // coins" throws.
        coinsEarned = int.Parse(coinsText);
	}
	
	public void GetFreeCoinsFromPokket() 
	{
	
		// Same pattern in every method below: refresh jo from the handler's instance method, then
		// call the Java method whose name must match exactly.
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}


		jo.Call ("getfreecoinsFromPokkt");
	}



	public void GetPendingCoinsFromPokket() 
	{
		
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}
		
		
		jo.Call ("getPendingCoinsFromPokkt");
	}

	
	public void GetVideo() 
	{
		
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call("getVideo");
		
	}

	/// <summary>
	/// Passes the bool to the Java side as is.
	/// </summary>
	public void setTheSkipVideo(bool setSkiporNot) 
	{
		
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}
		
		jo.Call("setSkipVideoorNot",setSkiporNot);
		
	}
		
	/// <summary>
	/// Calls the same Java method as GetVideo.
	/// </summary>
	public void GetVideoIncent() 
	{
		
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}
		
		jo.Call("getVideo");
		
	}
	
	public void getVideoWithoutIntent() 
	{
		
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}
		
		jo.Call("getVideoWithoutIntent");
		
	}	

	/// <summary>
	/// Each profile setter forwards its string as is to the Java method of the same name, with no
	/// checks on this side.
	/// </summary>
	public void setTheAge(string age) 
	{
		
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheAge", age);
	}
	
	public void setTheBirthday(string birthdayvalue) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheBirthday", birthdayvalue);
	}
	
	public void setTheContent_type(string contentType) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheContent_type", contentType);


	}
	
	
	public void setTheEducation_Information(string educationType) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheEducation_Information", educationType);

	}
	
	
	public void setTheEmployment_Status(string empStatus) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheEmployment_Status", empStatus);
	}

	
	
	public void setTheFacebook_ID(string fbID) 
	{
		
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheFacebook_ID", fbID);
	}

		

	public void setTheLocation(string location) 
	{
		
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheLocation", location);

	}
		
	
	public void setTheMarital_Status(string maritalStatus) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheMarital_Status", maritalStatus);

	}
	
	public void setTheName(string name) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheName", name);

	}
	
	public void setTheNationality(string nationality) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheNationality", nationality);
	}
	
	public void setSex(string sex) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setSex", sex);

	}
	
	public void setTheTwitter_Handle(string twitter_handle) 
	{
		using (AndroidJavaClass javaClass = new AndroidJavaClass ("com.pelrera.PelreRaMovies.PokktManagerHandler")) 
		{
			jo = javaClass.CallStatic<AndroidJavaObject> ("instance");
		}

		jo.Call ("setTheTwitter_Handle", twitter_handle);
	}

	/// <summary>
	/// Unlike the others this uses jo as last set, so Start or an earlier call must have run;
	/// before that jo is null and the call throws.
	/// </summary>
	public bool getIsVideoAvailable(){

		return jo.Call<bool> ("isVideoAvailablePokkt");
	}

	

	void OnGUI()
	{

	}
	
}
