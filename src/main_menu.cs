/*
 * Draws the whole main menu with immediate-mode GUI, picking one screen per frame from a set of
 * bool flags. OnGUI tests the flags in a fixed else-if order, and the first true one is the screen
 * drawn. Practice goes from the main screen to an info screen and then loads the Play scene.
 * Two-player mode goes through the first name, first country, second name and second country, then
 * a versus screen, and then loads Play. PlayerPrefs "music" and "sound" use 0 for on and 1 for
 * off. Every rect is in a 1280x800 layout that OnGUI scales to the screen.
 */
using UnityEngine;

public class main_menu : MonoBehaviour {
	/// <summary>
	/// Reference resolution for all GUI rects; OnGUI divides the real screen size by these to get
	/// the scale.
	/// </summary>
	float native_width=1280;
	float native_height=800;

	public GUIStyle sound_on;

	public GUIStyle sound_off;
	
	public GUIStyle music_on;
	
	public GUIStyle music_off;
	
	public GUIStyle help;

	public GUIStyle btn_practice;

	public GUIStyle btn_play;
	
	public GUIStyle btn_rate;
	
	public GUIStyle btn_more_game;

	public GUIStyle yes;
	
	public GUIStyle no;
	
	public GUIStyle close;

	public GUIStyle labelStyle;

	public GUIStyle aus;
	public GUIStyle bel;
	public GUIStyle bra;
	public GUIStyle chi;
	public GUIStyle eng;
	public GUIStyle ger;
	public GUIStyle ire;
	public GUIStyle sco;
	public GUIStyle thi;
	public GUIStyle wal;
	public GUIStyle title;

	public Texture pbg;
	public Texture bg;
	public Texture obg;
	public Texture obgvs;
	public Texture select_country_bg;
	public Texture quit_bg;
	public Texture help_bg;
	public Texture lod;
	public Texture splash;
	public Texture dark;
	public Texture kpp;
	/// <summary>
	/// Indexed by Global.p1 and Global.p2, which the country buttons set to 0–9 in alphabetical
	/// order of the country styles.
	/// </summary>
	public Texture[] flags = new Texture[10];
	public GUIStyle tbox1;
	public GUIStyle tbox2;
	public GUIStyle tboxtext1;
	public GUIStyle tboxtext2;
	public GUIStyle next;


	bool ishelp;
	bool isplay;
	bool isquit;
	bool issplash;
	bool kala;
	bool loding;
	bool pinfo;
	bool nam1;
	bool nam2;
	bool c1;
	bool c2;
	bool vs;
	public AudioClip bg_music;
	public AudioClip click_sound;
	public GUIStyle exit_guistyle;
	public GameObject exit_popup;
	public bool isOff_mainue;
	public Exit_Controller exit_controller;
	bool is_show_popup;
	GameObject admobController;
	/// <summary>
	/// Restores saved player names and countries so the name fields start prefilled, then starts
	/// loading an interstitial. A scene object tagged "ads" must exist for the SendMessage calls
	/// here and in OnGUI.
	/// </summary>
	public virtual void Start () {
		Time.timeScale = 1;
		Global.name1 = PlayerPrefs.GetString("p1n", string.Empty);
		Global.name2 = PlayerPrefs.GetString("p2n", string.Empty);
		Global.p1 = PlayerPrefs.GetInt("p1c");
		Global.p2 = PlayerPrefs.GetInt("p2c");
		admobController = GameObject.FindGameObjectWithTag("ads");
		admobController.SendMessage("request_admob_interstitial");

		// Unless Controller.splash is set, the splash texture stays up for two seconds before
		// udfstart switches to the main screen.
		if(!Controller.splash)
		{
			issplash = true;
			isplay = false;
			ishelp = false;
			isquit = false;
			Invoke("udfstart", 2);
		}
		else
			udfstart();
		
		Handheld.StopActivityIndicator();
		// Fetched after udfstart may already have run; OnGUI reads is_popup from it every frame.
		exit_controller = (Exit_Controller)gameObject.GetComponent(typeof(Exit_Controller));
	}

	/// <summary>
	/// Starts looping background music if the music preference is on, then shows the main screen.
	/// </summary>
	public virtual void udfstart(){
		if(PlayerPrefs.GetInt("music") == 0)
		{
			audio.loop = true;
			audio.clip = bg_music;
			audio.Play();
		}


		issplash = false;
		isplay = true;
		ishelp = false;
		isquit = false;
	}
	
	public virtual void Update ()
	{
	}

	public virtual void OnGUI () {
		GUI.depth=1;
		// Example: a 1920x1200 screen gives rx = ry = 1.5. A 1280x720 screen gives rx = 1 and ry =
		// 0.9, so the layout is stretched unevenly, not letterboxed.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;

		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3 (rx,ry, 1));

		if(issplash)
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),splash);
		else if(ishelp){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),help_bg);
			// Closing help clears pinfo as well, so the main screen is the next screen in the
			// chain.
			if(GUI.Button(new Rect(1185,10,85,85),"",close)){
				if(PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);                      
				}
				isplay = true;
				ishelp = false;
				isquit = false;
				pinfo = false;
			}
		}
		else if(isplay && exit_controller.is_popup == false){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);	
			GUI.Label(new Rect(317, 113, 675,96),"", title);

			
			if(GUI.Button(new Rect(1200,130,55,55),"", exit_guistyle))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);                      
				}
				// Sets "showVideo" in PlayerPrefs and raises the shared is_popup flag on
				// Exit_Controller.
				PlayerPrefs.SetInt("showVideo", 1);
				is_show_popup = true;
				exit_controller.is_popup = true;
				
			}
			if(GUI.Button(new Rect(187,503,426,80),"",btn_practice)){
				if(PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);                      
				}
				Global.mode = 0;
				isplay = false;
				pinfo = true;
				admobController.SendMessage("show_admob_interstitial");
				Debug.Log("Practice");
				
			}
			if(GUI.Button(new Rect(684,503,426,80),"",btn_play)){
				if(PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);                      
				}
				Debug.Log("Dosra mode");
				Global.mode = 1;
				isplay = false;
				nam1 = true;
				admobController.SendMessage("show_admob_interstitial");
			}
			
			// Only one of the two toggle buttons is drawn, chosen by the saved state; tapping it
			// flips the pref and starts or stops the music at once.
			if(PlayerPrefs.GetInt("music") == 0)
			{
				if(GUI.Button(new Rect(992,625,100,100),"",music_on))
				{
					if(PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);                      
					}
					PlayerPrefs.SetInt("music",1);
					audio.Stop();
				}
			}
			else
			{
				if(GUI.Button(new Rect(992,625,100,100),"",music_off))
				{
					if(PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);                      
					}
					PlayerPrefs.SetInt("music",0);
					audio.loop = true;
					audio.clip = bg_music;
					audio.Play();
				}
			}
			if(GUI.Button(new Rect(859,625,100,100),"",help))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				{
					audio.PlayOneShot(click_sound);                      
				}
				// isplay stays true, but ishelp comes earlier in the chain, so the help screen
				// takes over.
				ishelp = true;
			}
			// The sound_on button turns sound off without a click.
			if(PlayerPrefs.GetInt("sound") == 0)
			{
				if(GUI.Button(new Rect(1125,625,100,100),"",sound_on))
					PlayerPrefs.SetInt("sound",1);
			}
			else
			{
				if(GUI.Button(new Rect(1125,625,100,100),"",sound_off))
				{
					if(PlayerPrefs.GetInt("sound") == 0)
					{
						audio.PlayOneShot(click_sound);                      
					}
					PlayerPrefs.SetInt("sound",0);
				}
			}
			
		}
		else if(isquit){
			Debug.Log("isquit true");
		}
		else if(pinfo){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),pbg);
			if(GUI.Button(new Rect(1010,720,176,70),"",next)){
				loding = true;
				Application.LoadLevel("Play");
			}
		}
		else if(nam1){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);
			GUI.Label(new Rect(450,230,400,40),"",tbox1);
			Global.name1 = GUI.TextField(new Rect(450,275,300,100),Global.name1,tboxtext1);
			// Next appears only once the name has at least three characters. Longer names are cut
			// to nine, so "Alexandros" is saved as "Alexandro".
			if(Global.name1.Length > 2 && GUI.Button(new Rect(1010,720,176,70),"",next)){
				if(Global.name1.Length > 9)
					Global.name1 = Global.name1.Substring(0,9);
				PlayerPrefs.SetString("p1n",Global.name1);
				c1 = true;
				nam1 = false;
			}
		}
		else if(c1){
			// Each flag sets Global.p1 to that country's flags index and moves on to the second
			// name.
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),select_country_bg);

			if(GUI.Button(new Rect(65,220,160,160),"",aus)){
				Global.p1 = 0;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(285,220,160,160),"",eng)){
				Global.p1 = 4;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(535,220,160,160),"",chi)){
				Global.p1 = 3;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(785,220,160,160),"",sco)){
				Global.p1 = 7;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(1035,220,160,160),"",wal)){
				Global.p1 = 9;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(65,420,160,160),"",bel)){
				Global.p1 = 1;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(285,420,160,160),"",thi)){
				Global.p1 = 8;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(535,420,160,160),"",ire)){
				Global.p1 = 6;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(785,420,160,160),"",ger)){
				Global.p1 = 5;
				nam2 = true;
				c1 = false;
			}
			if(GUI.Button(new Rect(1035,420,160,160),"",bra)){
				Global.p1 = 2;
				nam2 = true;
				c1 = false;
			}
		}
		else if(nam2){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);
			GUI.Label(new Rect(450,230,400,40),"",tbox2);
			Global.name2 = GUI.TextField(new Rect(450,275,300,100),Global.name2,tboxtext2);
			// Same length rules as the first name, saved under "p2n".
			if(Global.name2.Length > 2 && GUI.Button(new Rect(1010,720,176,70),"",next)){
				if(Global.name2.Length > 9)
					Global.name2 = Global.name2.Substring(0,9);
				PlayerPrefs.SetString("p2n",Global.name2);
				c2 = true;
				nam2 = false;
			}
		}
		else if(c2){
			// The same grid as the first country screen, but it sets Global.p2 and leads to the
			// versus screen.
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),select_country_bg);
			
			if(GUI.Button(new Rect(35,220,160,160),"",aus)){
				Global.p2 = 0;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(285,220,160,160),"",eng)){
				Global.p2 = 4;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(535,220,160,160),"",chi)){
				Global.p2 = 3;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(785,220,160,160),"",sco)){
				Global.p2 = 7;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(1035,220,160,160),"",wal)){
				Global.p2 = 9;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(35,420,160,160),"",bel)){
				Global.p2 = 1;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(285,420,160,160),"",thi)){
				Global.p2 = 8;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(535,420,160,160),"",ire)){
				Global.p2 = 6;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(785,420,160,160),"",ger)){
				Global.p2 = 5;
				vs = true;
				c2 = false;
			}
			if(GUI.Button(new Rect(1035,420,160,160),"",bra)){
				Global.p2 = 2;
				vs = true;
				c2 = false;
			}
		}
		else if(vs){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obgvs);
			// Both indices come from the country buttons, so they are within 0–9 here.
			GUI.DrawTexture(new Rect(180,254,420,292),flags[Global.p1]);
			GUI.DrawTexture(new Rect(680,254,420,292),flags[Global.p2]);
			GUI.Label(new Rect(0,0,native_width,native_height),"VS",labelStyle);
			GUI.Label(new Rect(180,550,420,100),Global.name1,labelStyle);
			GUI.Label(new Rect(680,550,420,100),Global.name2,labelStyle);
			if(GUI.Button(new Rect(1010,720,176,70),"",next)){
				loding = true;
				Application.LoadLevel("Play");
			}
		}
		// Checked outside the chain, so the dimmed loading image is drawn on top of whatever
		// screen was drawn this frame.
		if(loding){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark);
			GUI.DrawTexture(new Rect(native_width/2 - lod.width/2,native_height/2 - lod.height/2,lod.width,lod.height),lod);
		}
	}
	
	/// <summary>
	/// Returns to the main screen without touching exit_controller.is_popup, so the main screen
	/// shows only once that flag is false.
	/// </summary>
	public virtual void not_end(){
		isplay = true;
		ishelp = false;
		isquit = false;
		pinfo = false;
	}
}
