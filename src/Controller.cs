/*
 * Runs a two-player snooker table on a touch screen. It spawns the balls, lets a player place the
 * cue ball, aims and charges the cue from touches and on-screen buttons, strikes, books pots and
 * fouls, and draws the HUD. Play starts in mset placement, and returns to it after the cue ball is
 * potted. The placement Done button calls regen, which sets up the camera and danda and raises
 * btn. Drags in Update then aim, holding the hit button in OnGUI charges power, and releasing it
 * starts action. A pot or a ball.next report read in Update leads back into regen. The ball on
 * lives in the static flags red, any and yel through bla, while plus and minus hold the points of
 * the latest pot or foul until regen books them to score1 or score2 and picks whose turn follows.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Controller : MonoBehaviour 
{
	
    /// <summary>
    /// Largest distance the cue ball may be dragged from the point (-20.3, -1.535591, 6.15) during
    /// placement; FixedUpdate pulls it back onto this circle.
    /// </summary>
    public float radius = 4;

    /// <summary>
    /// Prefabs for the cue ball and the six colours. Start instantiates each once, chupo makes a
    /// new cue ball, and Update makes a new colour whenever potting it doesn't advance the
    /// yel-to-bla sequence.
    /// </summary>
    public GameObject ball_pre;
    public GameObject yellow_pre;
    public GameObject green_pre;
    public GameObject brown_pre;
    public GameObject blue_pre;
    public GameObject pink_pre;
    public GameObject black_pre;
    public GameObject dup;
    /// <summary>
    /// regen reads only its child count: once laal has no children while red is on, the ball on
    /// moves to yellow.
    /// </summary>
    public GameObject laal;
    public GameObject tble;

    /// <summary>
    /// Looked up by name in Start, chupo and the placement Done handler. GameObject.Find returns
    /// null for a name not in the scene, and those are skipped when freezing or unfreezing.
    /// </summary>
    private GameObject red1;
    private GameObject red2;
    private GameObject red3;
    private GameObject red4;
    private GameObject red5;
    private GameObject red6;
    private GameObject red7;
    private GameObject red8;
    private GameObject red9;
    private GameObject red10;

    /// <summary>
    /// Colour instances found under their "(Clone)" names, used only to freeze and unfreeze them
    /// around cue-ball placement.
    /// </summary>
    private GameObject yellow;
    private GameObject green;
    private GameObject brown;
    private GameObject blue;
    private GameObject pink;
    private GameObject black;

    /// <summary>
    /// References to the spawned instances. ball_main is the cue ball: placement moves it, aiming
    /// rotates about it, and the aim ray and regen's camera and danda setup start from its
    /// position. chupo points it at a new instance.
    /// </summary>
    private GameObject ball_main;
    private GameObject ball_yellow;
    private GameObject ball_green;
    private GameObject ball_brown;
    private GameObject ball_blue;
    private GameObject ball_pink;
    private GameObject ball_black;

    /// <summary>
    /// Turned with the camera while aiming, pushed by the two AddForce calls in action, and set
    /// behind the cue ball by regen; hidden from Start until the first regen.
    /// </summary>
    public GameObject danda;
    public GameObject top_cam;

	/// <summary>
	/// True from action until regen; while it is set, Update hides the aim line instead of drawing
	/// it.
	/// </summary>
	private bool shooting;
    /// <summary>
    /// False while the hit button is held. Its return to true on release is what starts action, and
    /// Update only accepts aim drags while it is true.
    /// </summary>
    private bool aiming;
    private bool shot;
    private bool flik;
    private bool daction;
    private bool isGameOver;
    private bool isGamePaused;
    /// <summary>
    /// Raised by regen when the next shot is ready and cleared by action. OnGUI shows the shot
    /// controls, and Update accepts aiming, only while it is set.
    /// </summary>
    private bool btn;
    /// <summary>
    /// The spin screen is open: it hides the shot controls and blocks aiming until its Done button
    /// clears it.
    /// </summary>
    private bool cue_point;
    /// <summary>
    /// Shows the foul banner. A cue-ball pot, ball.foul or pocket.fal sets it, and the banner timer
    /// clears it.
    /// </summary>
    private bool fol;

    /// <summary>
    /// Cue-ball placement mode. While true, FixedUpdate drags the cue ball, the other balls stay
    /// frozen, and regen only restores the camera and switches the turn. The Done button in OnGUI
    /// ends it.
    /// </summary>
    [System.NonSerialized]
    public static bool mset;
    /// <summary>
    /// Ball-on state: red, then any after a red, then yel through bla in order once reds are gone.
    /// Controller keeps at most one of these true.
    /// </summary>
    [System.NonSerialized]
    public static bool red;
    [System.NonSerialized]
    public static bool any;
    [System.NonSerialized]
    public static bool yel;
    [System.NonSerialized]
    public static bool gre;
    [System.NonSerialized]
    public static bool bro;
    [System.NonSerialized]
    public static bool blu;
    [System.NonSerialized]
    public static bool pin;
    [System.NonSerialized]
    public static bool bla;

    /// <summary>
    /// This class only ever clears these, in Start and in every scoring regen. Update reads them
    /// together with any to price a foul and to decide whether a colour potted after a red scores.
    /// </summary>
    [System.NonSerialized]
    public static bool tyel;
    [System.NonSerialized]
    public static bool tgre;
    [System.NonSerialized]
    public static bool tbro;
    [System.NonSerialized]
    public static bool tblu;
    [System.NonSerialized]
    public static bool tpin;
    [System.NonSerialized]
    public static bool tbla;

    /// <summary>
    /// Shot direction, copied from the main camera's forward vector on release and again at the
    /// start of action; action uses only x and z.
    /// </summary>
    [System.NonSerialized]
    public static Vector3 dir;

    /// <summary>
    /// startPos is where the current touch began, so force is the whole drag since then, in pixels.
    /// The mycam-off aim turns by force.x / 20.
    /// </summary>
    private Vector2 startPos;
    private Vector2 endPos;
    private Vector2 force;

    /// <summary>
    /// fwd.y is never assigned, so it stays 0 and the aim ray in Update runs horizontally.
    /// </summary>
    private Vector3 fwd;

    /// <summary>
    /// Camera pose saved in Start. regen restores it at the top of every call, and in placement
    /// mode that restored pose is the one that stays.
    /// </summary>
    private Vector3 cam_pos;
    private Vector3 cam_rot;

    /// <summary>
    /// Design resolution. OnGUI scales GUI.matrix by screen size over these, so every Rect in OnGUI
    /// is in 1280 × 800 units.
    /// </summary>
    private float native_width = 1280; 
    private float native_height = 800;

    private RaycastHit hit;
    private RaycastHit ray_hit;
    private RaycastHit mid_hit;

    /// <summary>
    /// Set true in Start; nothing else in this class reads or changes it.
    /// </summary>
    [System.NonSerialized]
    public static bool splash;
	
	private float distance;
	
    /// <summary>
    /// Time into the current ramp of the power bar. It returns to 0 at each end of a ramp and on
    /// release.
    /// </summary>
    private float power_time;

    /// <summary>
    /// Shot strength from 0 to 5. It is set while the hit button is held, and action reads it for
    /// both cue forces.
    /// </summary>
    [System.NonSerialized]
    public static float power;

    /// <summary>
    /// Recomputed each Update from the camera height: raising stops at y 10 and lowering stops at y
    /// 1.
    /// </summary>
    private bool can_lower;
    private bool can_raise;
    /// <summary>
    /// Set by regen after a foul in mode 1. It shows the play-again prompt and blocks aiming and
    /// the shot controls until Yes or No clears it.
    /// </summary>
    private bool wari_change;
	
    private float stime;
    private float svalue;

    public LineRenderer lr;
    public LineRenderer blr;
    
    /// <summary>
    /// Spin-screen touch y and x in screen pixels, clamped in OnGUI to 220–520 and 500–720. Only hp
    /// feeds the bounciness; hph only places the dot.
    /// </summary>
    private float hp;
    private float hph = 0;
    
    /// <summary>
    /// foul_time drives foul_width and foul_height from 0 up to 270 and 100 as the foul banner
    /// grows.
    /// </summary>
    private float foul_time;
    private float foul_width; 

    private float aim_time;
    private float foul_height;
    /// <summary>
    /// Foul banner lifetime. It counts down from 5 and hides the banner once below 1, so the banner
    /// shows for about 4 s.
    /// </summary>
    private float rem_time = 5;

    /// <summary>
    /// mycam is the camera mode picked by the camera buttons. tcam follows it but is cleared by
    /// action. camo is set while cammove's tween runs and cleared by regen.
    /// </summary>
    private bool tcam;
    private bool mycam;
    private bool camo;
	
    /// <summary>
    /// Chalk level: 900 when fresh, stepped down to 800, 600 and 400 by successive shots in action.
    /// Any chalk button puts it back to 900.
    /// </summary>
    [System.NonSerialized]
    public static float clevel;

    /// <summary>
    /// Even while the power bar rises and odd while it falls; reset to 0 on release.
    /// </summary>
    private int inc_dec;
    private int nor;
    /// <summary>
    /// minus and plus hold the pending foul and pot points. regen books one of them to the current
    /// player's score and zeroes what it used.
    /// </summary>
    [System.NonSerialized]
    public static int minus = 0; 
    private int plus = 0;

    /// <summary>
    /// Counts every pot Update handles; each third one calls cbb.
    /// </summary>
    private int cbcount = 0;
    private int camscene;

    private float Radius = 2;
    private float Dist;
    /// <summary>
    /// Countdown for the turn banner. It is set back to 3 whenever the shot controls are hidden.
    /// </summary>
    private float turn_time = 3;

    /// <summary>
    /// Running totals. Mode 1 shows both scores; other modes show their sum.
    /// </summary>
    private int score1 = 0;
    private int score2 = 0;
    
    /// <summary>
    /// The styles and textures below are assigned in the Inspector and drawn only by OnGUI.
    /// </summary>
    public GUIStyle hit_btn; 
    public GUIStyle point;
    public GUIStyle labelStyle;
    public GUIStyle cStyle;

    public GUIStyle camu_t;
    public GUIStyle camu_3d;
    public GUIStyle done;
    public GUIStyle pause;
    public GUIStyle yes;
    public GUIStyle no;
    
    public Texture pb_bg;
    public Texture pb;
    public Texture dark; 
    public Texture game_pause;
    public Texture game_over;
    public Texture dot;
    
    public Texture nany;
    public Texture nred;
    public Texture nyellow;
    public Texture ngreen;
    public Texture nbrown;
    public Texture nblue;
    public Texture npink;
    public Texture nblack;
    public Texture patti;
    public Texture gpatti;
    public Texture spatti;
    public Texture teer;
    /// <summary>
    /// Indexed by Global.p1 and Global.p2 to draw the two players' flags in the mode 1 header, so
    /// both must be valid indices into this array.
    /// </summary>
    public Texture[] flags = new Texture[10];
    public Texture kpp;
    public Texture gameover;
    public Texture gamepaused;
    public Texture fool;
    
    public GUIStyle l1;
    public GUIStyle l2;
    public GUIStyle l3;
    public GUIStyle l4;
    
    public GUIStyle pont;
    public GUIStyle mainmenu;
    public GUIStyle resume;
    public GUIStyle restart;
    
    /// <summary>
    /// Its bounciness is 0.5 from Start and after each scoring regen; the spin screen's Done button
    /// sets it from hp.
    /// </summary>
    public PhysicMaterial metal;
    public AudioClip chalk;
    public AudioClip hit_sound; 

    /// <summary>
    /// Set true in Start; nothing else here reads it.
    /// </summary>
    [System.NonSerialized]
    public static bool admobbannerController;

    /// <summary>
    /// Object tagged "ads"; interstitial requests and shows are sent to it by SendMessage.
    /// </summary>
    private GameObject admobController;

	//Called when the game is initialized.
	public void Awake ()
	{
	}

	// Use this for initialization
    public void Start() 
    {
    	// Normal speed comes first. Time.timeScale survives a scene load, so a restart chosen from
    	// the pause screen, where it is 0, would otherwise open frozen.
    	Time.timeScale = 1;
    	
    	splash = true;
    	
        // This is the pose regen restores at the top of every call.
        cam_pos = this.transform.position;
        cam_rot = this.transform.eulerAngles;
        // Play opens in placement mode with fresh chalk, no power and red on.
        mset = true;
        clevel = 900;
        power = 0;

        isGameOver = false;
	    isGamePaused = false;
        aiming = true;
        btn = false;
        Global.mnum = false;
        score1 = 0;
        score2 = 0;
        minus = 0;
        plus = 0;
        // player1 starts true. The placement Done button toggles it, then its regen toggles it
        // back when no points are pending, so player 1 takes the first shot.
        Global.player1 = true;

        can_lower = true;
        can_raise = true;

        red = true;
        any = false;
        yel = false;
        gre = false;
        bro = false;
        blu = false;
        pin = false;
        bla = false;

        tyel = false;
        tgre = false;
        tbro = false;
        tblu = false;
        tpin = false;
        tbla = false;

        // Spawning comes before the Find calls below, which look up the colours by their "(Clone)"
        // names.
        ball_main = (GameObject)Instantiate(ball_pre);
        ball_yellow = (GameObject)Instantiate(yellow_pre);
        ball_green = (GameObject)Instantiate(green_pre);
        ball_brown = (GameObject)Instantiate(brown_pre);
        ball_blue = (GameObject)Instantiate(blue_pre);
        ball_pink = (GameObject)Instantiate(pink_pre);
        ball_black = (GameObject)Instantiate(black_pre);
        // Stays hidden until regen places it behind the cue ball.
        danda.SetActive(false);
        
        top_cam.SetActive(true);
        metal.bounciness = 0.5f; 

        // Every ball except the cue ball is frozen so placement can't knock it; the Done button
        // releases them.
        red1 = GameObject.Find ("red1");
        red2 = GameObject.Find ("red2");
        red3 = GameObject.Find ("red3");
        red4 = GameObject.Find ("red4");
        red5 = GameObject.Find ("red5");
        red6 = GameObject.Find ("red6");
        red7 = GameObject.Find ("red7");
        red8 = GameObject.Find ("red8");
        red9 = GameObject.Find ("red9");
        red10 = GameObject.Find ("red10");

        yellow = GameObject.Find ("yellow(Clone)");
        green = GameObject.Find ("green(Clone)");
        brown = GameObject.Find ("brown(Clone)");
        blue = GameObject.Find ("blue(Clone)");
        pink = GameObject.Find ("pink(Clone)");
        black = GameObject.Find ("black(Clone)");        

        if (red1 != null) red1.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red2 != null) red2.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red3 != null) red3.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red4 != null) red4.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red5 != null) red5.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red6 != null) red6.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red7 != null) red7.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red8 != null) red8.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red9 != null) red9.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red10 != null) red10.rigidbody.constraints = RigidbodyConstraints.FreezeAll;

        if (yellow != null) yellow.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (green != null) green.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (brown != null) brown.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (blue != null) blue.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (pink != null) pink.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (black != null) black.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        
        // Stops the device's loading activity indicator.
        Handheld.StopActivityIndicator();

        admobbannerController = true;

        // FindGameObjectWithTag returns null when nothing carries the tag, so the scene needs an
        // "ads" object before this SendMessage.
        admobController = GameObject.FindGameObjectWithTag("ads");
        admobController.SendMessage("request_admob_interstitial");

    }
    
    /// <summary>
    /// Moves the cue ball during placement. Each moved touch nudges it 0.02 along x and z by the
    /// sign of the touch delta. It is then held at x ≤ -20.3 and within radius of (-20.3,
    /// -1.535591, 6.15).
    /// </summary>
    public void FixedUpdate()
    {
    	if (mset)
        {
            // Every touch in the moved phase counts, so two fingers move the ball twice per step.
            foreach(Touch touch in Input.touches)
            {
				if(touch.phase == TouchPhase.Moved)
				{
					Debug.Log("Touching touching");
	                // Only the sign of the delta matters, so the step is 0.02 per axis per physics
	                // step, however long the drag is.
	                if (touch.deltaPosition.x > 0)
	                {
	                    ball_main.transform.position = new Vector3(ball_main.transform.position.x + 0.02f, ball_main.transform.position.y, ball_main.transform.position.z);
	                }
	                else if (touch.deltaPosition.x < 0)
	                {
	                    ball_main.transform.position = new Vector3(ball_main.transform.position.x - 0.02f, ball_main.transform.position.y, ball_main.transform.position.z);
	                }

	                // Screen y maps to world z.
	                if (touch.deltaPosition.y > 0)
	                {
	                    ball_main.transform.position = new Vector3(ball_main.transform.position.x, ball_main.transform.position.y, ball_main.transform.position.z + 0.02f);
	                }
	                else if (touch.deltaPosition.y < 0)
	                {
	                    ball_main.transform.position = new Vector3(ball_main.transform.position.x, ball_main.transform.position.y, ball_main.transform.position.z - 0.02f);
	                }

	                // distance is measured before the x clamp below, so the pull-back uses the
	                // unclamped distance.
	                distance = Vector3.Distance(ball_main.transform.position, new Vector3(-20.3f, -1.535591f, 6.15f));
	                if (ball_main.transform.position.x > -20.3f)
	                {
	                    ball_main.transform.position = new Vector3(-20.3f, ball_main.transform.position.y, ball_main.transform.position.z);
	                }
	                // Pulls the ball toward the centre by the overshoot. Example: radius 4 and
	                // distance 4.1 move it 0.1 inward, back onto the circle.
	                if (distance > radius)
	                {
	                    Vector3 fromvector = new Vector3(-20.3f, -1.535591f, 6.15f) - ball_main.transform.position;
	                    fromvector = fromvector.normalized;
	                    fromvector *= (distance - radius);
	                    ball_main.transform.position += fromvector;
	                }
	        	}
            }
        }
    }
    
    /// <summary>
    /// Respawns the cue ball after it is potted. After a 2 s wait it creates a new ball_main,
    /// re-enters placement, refreezes every ball it finds and calls regen. Example: player 1 pots
    /// the cue ball, so this regen switches player1 to false. Done switches it back to true, and
    /// its regen takes 4 from score1 and hands the table to player 2.
    /// </summary>
    public IEnumerator chupo()
    {
    	yield return new WaitForSeconds (2);
    	ball_main = (GameObject)Instantiate(ball_pre);
		mset = true;
		red1 = GameObject.Find ("red1");
        red2 = GameObject.Find ("red2");
        red3 = GameObject.Find ("red3");
        red4 = GameObject.Find ("red4");
        red5 = GameObject.Find ("red5");
        red6 = GameObject.Find ("red6");
        red7 = GameObject.Find ("red7");
        red8 = GameObject.Find ("red8");
        red9 = GameObject.Find ("red9");
        red10 = GameObject.Find ("red10");

        yellow = GameObject.Find ("yellow(Clone)");
        green = GameObject.Find ("green(Clone)");
        brown = GameObject.Find ("brown(Clone)");
        blue = GameObject.Find ("blue(Clone)");
        pink = GameObject.Find ("pink(Clone)");
        black = GameObject.Find ("black(Clone)");        

        // Frozen again so the new placement can't move them.
        if (red1 != null) red1.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red2 != null) red2.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red3 != null) red3.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red4 != null) red4.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red5 != null) red5.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red6 != null) red6.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red7 != null) red7.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red8 != null) red8.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red9 != null) red9.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (red10 != null) red10.rigidbody.constraints = RigidbodyConstraints.FreezeAll;

        if (yellow != null) yellow.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (green != null) green.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (brown != null) brown.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (blue != null) blue.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (pink != null) pink.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        if (black != null) black.rigidbody.constraints = RigidbodyConstraints.FreezeAll;

       	// With mset set, this regen restores the camera and switches player1 but books nothing;
       	// the minus that Update set waits for the Done button.
       	regen();

    }
    
    private void cbb()
    {
    }


	/// <summary>
	/// Per frame: books any reported pot, reacts to ball.next and the foul flags, limits camera
	/// height, handles aim drags and draws the aim line. pocket.pot and pocket.naam report a pot.
	/// Reds and colours wait for ball.next before being handled, while the cue ball is handled at
	/// once.
	/// </summary>
	public void Update()
	{
		if (pocket.pot)
        {
            // Cue ball potted: always a foul, with minus set from the ball on, and chupo respawns
            // the ball. Example: pin on and minus 0 fail the first two tests, so minus becomes 6.
            if (pocket.naam == "manna(Clone)")
            {
                pocket.pot = false;
                // cbcount counts each handled pot, and every third one calls cbb.
                cbcount++;
                if (cbcount % 3 == 0) cbb();
                fol = true;
                if (minus < 4 && (red || yel || gre || bro || (any && (tyel || tgre || tbro))))
                {
                    minus = 4;
                }
                else if (minus < 5 && (blu || (any && tblu)))
                {
                    minus = 5;
                }
                else if (minus < 6 && (pin || (any && tpin)))
                {
                    minus = 6;
                }
                else if(bla || (any && tbla))
                {
                    minus = 7;
                }
                else
                {
                    minus = 4;
                }

                StartCoroutine(chupo());

            }
            // Colour pots. Each colour has three cases. If it is next in the clearance, it scores
            // and the ball on moves to the next colour. If it follows a red with its t flag set,
            // it scores, red comes back on and a new instance is made. Anything else is a foul,
            // and a new instance is made.
            if (pocket.naam == "yellow(Clone)")
            {
                // Handled only once ball.next is also set; until then this class leaves pocket.pot
                // and pocket.naam as they are.
                if (ball.next)
                {
                    cbcount++;
                    if (cbcount % 3 == 0) cbb();
                    // Example: in the clearance with yel on, potting yellow sets gre and plus 2.
                    // regen then adds 2 to the current player's score and keeps the turn.
                    if (yel)
                    {
                        yel = false;
                        gre = true;
                        plus = 2;
                    }
                    else if (any && tyel)
                    {
                        any = false;
                        tyel = false;
                        red = true;
                        plus = 2;
                        ball_yellow = (GameObject)Instantiate(yellow_pre);
                    }
                    else
                    {
                        // Wrong ball: minus is 4 unless the t flag names a higher-value colour.
                        // Example: any with tpin gives 6.
                        if (any && tblu) minus = 5;
                        else if (any && tpin) minus = 6;
                        else if (any && tpin) minus = 6;
                        else if (any && tbla) minus = 7;
                        else minus = 4;
                        ball_yellow = (GameObject)Instantiate(yellow_pre);
                    }
                    // Clearing ball.next here also stops the ball.next check after the pot block
                    // from calling regen a second time this frame.
                    ball.next = false;
                    pocket.pot = false;
                    regen();
                }
            }
            // Green is worth 3 and hands the clearance to brown.
            if (pocket.naam == "green(Clone)")
            {
                if (ball.next)
                {
                    cbcount++;
                    if (cbcount % 3 == 0) cbb();
                    if (gre)
                    {
                        gre = false;
                        bro = true;
                        plus = 3;
                    }
                    else if (any && tgre)
                    {
                        any = false;
                        tgre = false;
                        red = true;
                        plus = 3;
                        ball_green = (GameObject)Instantiate(green_pre);
                    }
                    else
                    {
                        if (any && tblu) minus = 5;
                        else if (any && tpin) minus = 6;
                        else if (any && tbla) minus = 7;
                        else minus = 4;
                        ball_green = (GameObject)Instantiate(green_pre);
                    }
                    ball.next = false;
                    pocket.pot = false;
                    regen();
                }
            }
            // Brown is worth 4 and hands the clearance to blue.
            if (pocket.naam == "brown(Clone)")
            {
                if (ball.next)
                {
                    cbcount++;
                    if (cbcount % 3 == 0) cbb();
                    if (bro)
                    {
                        bro = false;
                        blu = true;
                        plus = 4;
                    }
                    else if (any && tbro)
                    {
                        any = false;
                        tbro = false;
                        red = true;
                        plus = 4;
                        ball_brown = (GameObject)Instantiate(brown_pre);
                    }
                    else
                    {
                        if (any && tblu) minus = 5;
                        else if (any && tpin) minus = 6;
                        else if (any && tbla) minus = 7;
                        else minus = 4;
                        ball_brown = (GameObject)Instantiate(brown_pre);
                    }
                    ball.next = false;
                    pocket.pot = false;
                    regen();

                }
            }
            // Blue is worth 5, so its foul is 5 at least; the clearance then moves to pink.
            if (pocket.naam == "blue(Clone)")
            {
                if (ball.next)
                {
                    cbcount++;
                    if (cbcount % 3 == 0) cbb();
                    if (blu)
                    {
                        blu = false;
                        pin = true;
                        plus = 5;
                    }
                    else if (any && tblu)
                    {
                        any = false;
                        tblu = false;
                        red = true;
                        plus = 5;
                        ball_blue = (GameObject)Instantiate(blue_pre);
                    }
                    else
                    {
                        if (any && tpin) minus = 6;
                        else if (any && tbla) minus = 7;
                        else minus = 5;
                        ball_blue = (GameObject)Instantiate(blue_pre);
                    }
                    ball.next = false;
                    pocket.pot = false;
                    regen();
                }
            }
            // Pink is worth 6, and its fouls cost 6, or 7 with tbla; a clearance pot moves on to
            // black.
            if (pocket.naam == "pink(Clone)")
            {
                if (ball.next)
                {
                    cbcount++;
                    if (cbcount % 3 == 0) cbb();
                    if (pin)
                    {
                        pin = false;
                        bla = true;
                        plus = 6;
                    }
                    else if (any && tpin)
                    {
                        any = false;
                        tpin = false;
                        red = true;
                        plus = 6;
                        ball_pink = (GameObject)Instantiate(pink_pre);
                    }
                    else
                    {
                        if (any && tbla) minus = 7;
                        else minus = 6;
                        ball_pink = (GameObject)Instantiate(pink_pre);
                    }
                    ball.next = false;
                    pocket.pot = false;
                    regen();
                }
            }
            // Black ends the clearance: potting it with bla on scores 7 and sets isGameOver, and
            // OnGUI then shows the result.
            if (pocket.naam == "black(Clone)")
            {
                if (ball.next)
                {
                    cbcount++;
                    if (cbcount % 3 == 0) cbb();
                    if (bla)
                    {
                        bla = false;
                        plus = 7;
                        isGameOver = true;
                    }
                    else if (any && tbla)
                    {
                        any = false;
                        tbla = false;
                        red = true;
                        plus = 7;
                        ball_black = (GameObject)Instantiate(black_pre);
                    }
                    else
                    {
                        // Any other black pot is a foul of 7.
                        minus = 7;
                        ball_black = (GameObject)Instantiate(black_pre);
                    }
                    ball.next = false;
                    pocket.pot = false;
                    regen();
                }

            }

            // Reds: the same block repeats for red1 to red10, each waiting for ball.next. With any
            // set, the pot is booked as a foul priced by the t flags and red comes back on; with
            // no t flag set, minus keeps its old value. With red on, it scores 1 and the ball on
            // becomes any.
            if (pocket.naam == "red1" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    // regen runs before red is cleared and any is set. Called afterwards, its any
                    // reset would put red straight back on. Called first, its laal check can still
                    // see red on, and the lines that follow then replace yel with any.
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            // Same as red1. With neither any nor red on, only regen runs, and it passes the turn
            // when no points are pending.
            if (pocket.naam == "red2" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            if (pocket.naam == "red3" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            if (pocket.naam == "red4" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            if (pocket.naam == "red5" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            if (pocket.naam == "red6" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            if (pocket.naam == "red7" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb();
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            if (pocket.naam == "red8" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            if (pocket.naam == "red9" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
            if (pocket.naam == "red10" && ball.next)
            {
                cbcount++;
                if (cbcount % 3 == 0) cbb(); 
                ball.next = false;
                pocket.pot = false;
                if (any)
                {
                    if (tyel || tgre || tbro) minus = 4;
                    else if (tblu) minus = 5;
                    else if (tpin) minus = 6;
                    else if (tbla) minus = 7;
                    red = true;
                    any = false;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                    regen();
                }
                else if (red)
                {
                    plus = 1;
                    regen();
                    red = false;
                    any = true;
                    yel = false;
                    gre = false;
                    bro = false;
                    blu = false;
                    pin = false;
                    bla = false;
                }
                else regen();
            }
        }
        // No pot was handled this frame but ball.next is set. regen books whatever is pending and
        // sets up the next shot, passing the turn when plus and minus are both 0.
        if (ball.next)
        {
            ball.next = false;
            regen();
        }
        // ball.foul and pocket.fal only raise the banner; they add no points here.
        if (ball.foul)
        {
            ball.foul = false;
            fol = true;
        }
        if (pocket.fal)
        {
            pocket.fal = false;
            fol = true;
        }

        // Bounds for the 0.2 height steps in the aiming code below.
        if (transform.position.y >= 10) can_raise = false;
        else can_raise = true;

        if (transform.position.y <= 1) can_lower = false;
        else can_lower = true;

        // Aiming runs only while a shot is ready (btn), outside the spin screen, before charging
        // starts (aiming), and with no replay prompt showing.
        if (Input.touchCount > 0 && btn && !cue_point && aiming && !wari_change)
        {
            // Only the first touch aims.
            Touch touch = Input.GetTouch(0);
            TouchPhase phase = touch.phase;
            if (phase == TouchPhase.Began)
            {
                startPos = touch.position;
            }
            else if (phase == TouchPhase.Moved)
            {
                // force is measured from where the touch began, not from the last frame.
                endPos = touch.position;
                force = endPos - startPos;
                // No aiming during cue-ball placement.
                if (!mset)
                {
                    if (mycam)
                    {
                        // This branch turns by the frame's own delta x + y, so vertical drags also
                        // turn the view.
                        aim_time += Time.deltaTime;
                        // Camera and danda rotate about the same pivot by the same angle, so they
                        // stay aligned. aim_time grows while the touch lasts and Lerp clamps at 1,
                        // so rotation ramps up over the first second of a drag. Example: aim_time
                        // 0.5 and force.x 100 give 100 / 20 × 0.5 = 2.5 degrees per frame.
                        transform.RotateAround(ball_main.transform.position, Vector3.up, Mathf.Lerp(0, touch.deltaPosition.y + touch.deltaPosition.x, aim_time));
                        danda.transform.RotateAround(ball_main.transform.position, Vector3.up, Mathf.Lerp(0, touch.deltaPosition.y + touch.deltaPosition.x, aim_time));
                    }
                    else
                    {
                        // A vertical delta over 3 pixels moves the camera 0.2 in y, limited by
                        // can_raise and can_lower to the band between 1 and 10.
                        if (touch.deltaPosition.y > 3 && can_raise)
                        {
                            transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);
                        }
                        else if (touch.deltaPosition.y < -3 && can_lower)
                        {
                            transform.position = new Vector3(transform.position.x, transform.position.y - 0.2f, transform.position.z);
                        }
                        // aim_time keeps growing for the whole touch, and force is the total drag.
                        // After one second each frame turns by the full force.x / 20. Example: a
                        // finger held 200 px right of its start turns 10 degrees every frame
                        // without moving.
                        aim_time += Time.deltaTime;
                        transform.RotateAround(ball_main.transform.position, Vector3.up, Mathf.Lerp(0, force.x / 20, aim_time));
                        danda.transform.RotateAround(ball_main.transform.position, Vector3.up, Mathf.Lerp(0, force.x / 20, aim_time));
                    }
                }
            }
            else if (phase == TouchPhase.Ended)
            {
                // Lifting the finger restarts the ramp for the next drag.
                aim_time = 0;
            }
        }
        
        // Only the horizontal parts of the camera's forward vector are copied.
        fwd.x = Camera.main.transform.TransformDirection(Vector3.forward).x;
        fwd.z = Camera.main.transform.TransformDirection(Vector3.forward).z;

        // The aim line is drawn while the top camera is off, or while both tcam and mycam are on.
        if (top_cam.active == false || (tcam && mycam))
        {
            if (shooting == false)
            {
                // When the ray hits nothing, the line keeps its last endpoints.
                if (Physics.Raycast(ball_main.transform.position, fwd, out mid_hit))
                {
                    lr.SetPosition(0, ball_main.transform.position);
                    lr.SetPosition(1, mid_hit.point);
                }
            }
            else
            {
                // Zero vertices hide the line; regen sets 2 again for the next shot.
                lr.SetVertexCount(0);
            }

        }

    }
    
    /// <summary>
    /// Tweens the camera to one of two overhead views, picked by its current yaw. A yaw from 270°
    /// round through 0 to below 90° sends it to z 32 with yaw 180; any other yaw sends it to z -20
    /// with yaw 0. Both views sit at x -6.5 and height 45 with pitch 60. The move takes 3 s and the
    /// turn takes 1 s.
    /// </summary>
    void cammove()
    {
        if ((this.transform.eulerAngles.y >= 0 && this.transform.eulerAngles.y < 90) || (this.transform.eulerAngles.y >= 270 && this.transform.eulerAngles.y < 360))
        {
            iTween.MoveTo(this.gameObject, new Vector3(-6.5f, 45, 32), 3);
            iTween.RotateTo(this.gameObject, new Vector3(60, 180, 0), 1);
        }
        else
        {
            iTween.MoveTo(this.gameObject, new Vector3(-6.5f, 45, -20), 3);
            iTween.RotateTo(this.gameObject, new Vector3(60, 0, 0), 1);
        }

    }
    
    /// <summary>
    /// Coroutine started when the hit button is released. It fixes dir, switches to an overhead
    /// view, pulls danda back and then strikes forward. It then clears tcam and btn so no new shot
    /// starts before regen, and wears the chalk down one step.
    /// </summary>
    IEnumerator action()
    {
        // shooting stops Update from drawing the aim line until regen clears it.
        shooting = true;
        dir = Camera.main.transform.forward;
        if (!mycam)
        {
            // With mycam off the camera tweens overhead, and camo records that until regen.
            cammove();
            camo = true;
        }
        else
        {
            // With mycam on, the shot is watched through top_cam.
            top_cam.SetActive(true);
        }
        // danda is pulled back by -400 × power along dir, then after 0.4 s pushed by 1000 ×
        // power. Only x and z of dir are used. Example: power 2.5 gives 1000 back and 2500
        // forward, scaled by each dir component.
        danda.rigidbody.AddForce(dir.x * -400 * power, 0, dir.z * -400 * power);
        // The wait separates the backswing from the strike; btn is still set during it.
        yield return new WaitForSeconds(0.4f);
        danda.rigidbody.AddForce(dir.x * 1000 * power, 0, dir.z * 1000 * power);
        tcam = false;
        btn = false;

        // Chalk steps 900 → 800 → 600 → 400 and then stays at 400 until a chalk button resets it.
        if (clevel == 900)
        {
            clevel = 800;
        }
        else if (clevel == 800)
        {
            clevel = 600;
        }
        else if (clevel == 600)
        {
            clevel = 400;
        }
    }

    /// <summary>
    /// Ends a turn and sets up the next. Every call stops tweens, restores the Start camera pose
    /// and clears shooting. In placement mode it then only shows top_cam and switches player1.
    /// Otherwise it books plus or minus and picks the next player. It then settles the ball on,
    /// restores the aim line, places camera and danda behind the cue ball and raises btn.
    /// </summary>
    private void regen()
    {
        // With no arguments, iTween.Stop stops all running tweens, so an unfinished cammove can't
        // drag the camera away from the pose set below.
        iTween.Stop();
        // Restored in both modes; the scoring branch below then repositions the camera from this
        // pose.
        transform.position = cam_pos;
        transform.eulerAngles = cam_rot;
        camo = false;
        shooting = false;
        if (mset) top_cam.SetActive(true);
        if (mset == false)
        {
            // No points passes the turn. A pot alone adds plus to the current player and keeps the
            // turn. A foul takes minus from the current player, clears both, passes the turn and
            // in mode 1 raises the play-again prompt. Example: minus 4 on player 1 with 10 points
            // leaves 6 and gives player 2 the table.
            if (minus == 0 && plus == 0) if (Global.player1) Global.player1 = false; else Global.player1 = true;
            else if (minus == 0)
            {
                if (Global.player1) score1 = score1 + plus;
                else score2 = score2 + plus;
                plus = 0;
            }
            else
            {
                if (Global.player1) score1 = score1 - minus;
                else score2 = score2 - minus;
                minus = 0;
                plus = 0;
                if (Global.player1) Global.player1 = false; else Global.player1 = true;
                if (Global.mode == 1) wari_change = true;
            }

            // Pot flags and bounciness are reset so nothing carries into the next shot.
            tyel = false;
            tgre = false;
            tbro = false;
            tblu = false;
            tpin = false;
            tbla = false;
            metal.bounciness = 0.5f; 

            // any lasts for one scoring regen: if no colour was potted after the red, red is on
            // again.
            if (any)
            {
                any = false;
                red = true;
            }
            // With no children left under laal and red on, the colour clearance starts at yellow.
            if (laal.transform.childCount == 0 && red == true && any == false)
            {
                red = false;
                yel = true;
            }

            // Restores the two aim-line vertices that Update removed during the shot.
            lr.SetVertexCount(2);
            
            // Camera and danda end 12 behind the cue ball in x, level with its z. The camera gets
            // pitch 20 and yaw 90, so it faces +x toward the ball, and keeps the height restored
            // from cam_pos. danda gets angles (357, 270, 0) and height -0.8254167.
            this.transform.eulerAngles = new Vector3(20, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
            this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, 90, this.transform.eulerAngles.z);
            this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, 0);
            this.transform.position = new Vector3(ball_main.transform.position.x - 12, this.transform.position.y, this.transform.position.z);
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, ball_main.transform.position.z);

            danda.transform.eulerAngles = new Vector3(357, danda.transform.eulerAngles.y, danda.transform.eulerAngles.z);
            danda.transform.eulerAngles = new Vector3(danda.transform.eulerAngles.x, 270, danda.transform.eulerAngles.z);
            danda.transform.eulerAngles = new Vector3(danda.transform.eulerAngles.x, danda.transform.eulerAngles.y, 0);
            danda.transform.position = new Vector3(ball_main.transform.position.x - 12, danda.transform.position.y, danda.transform.position.z);
            danda.transform.position = new Vector3(danda.transform.position.x, -0.8254167f, danda.transform.position.z);
            danda.transform.position = new Vector3(danda.transform.position.x, danda.transform.position.y, ball_main.transform.position.z);

            // With mycam off the top camera is switched off for the aiming view. With mycam on,
            // top_cam is left as it is, and tcam lets Update draw the aim line.
            if (!mycam) top_cam.SetActive(false);
            else tcam = true;
            danda.SetActive(true);
            // Shot controls and aiming come back on.
            btn = true;
        }
        else if (Global.player1) Global.player1 = false; else Global.player1 = true;
    }

	// OnGUI is called for rendering and handling GUI events.
	public void OnGUI ()
	{
		// Draws and handles the whole HUD in 1280 × 800 design units. Game over and pause each
		// replace the rest of the screen. Otherwise it draws, in this order, the spin screen,
		// placement prompt, scoreboard, shot controls, foul banner and play-again prompt, so later
		// items paint over earlier ones. Example: a 1920 × 1200 screen gives rx = ry = 1.5.
		float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
        
        if (isGameOver)
        {
            GUI.DrawTexture(new Rect(250, 150, 740, 540), game_over);
            // Set on every GUI pass while the result shows.
            PlayerPrefs.SetInt("showVideo", 1);
            GUI.Label(new Rect(0, 275, native_width, 100), Global.name1 + " : " + score1.ToString() + "   " + Global.name2 + " : " + score2.ToString(), cStyle);
            // The higher score wins, and equal scores show a draw.
            if (score1 > score2) GUI.Label(new Rect(0, 375, native_width, 100), Global.name1 + " Wins", cStyle);
            else if (score2 > score1) GUI.Label(new Rect(0, 375, native_width, 100), Global.name2 + " Wins", cStyle);
            else GUI.Label(new Rect(0, 375, native_width, 100), "Match Draw...", cStyle);

            if (GUI.Button(new Rect(510, 470, 260, 60), string.Empty, mainmenu))
            {
                // The click sound plays only when the "sound" preference is 0.
                if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(hit_sound);
                PlayerPrefs.SetInt("showVideo", 1);
                Application.LoadLevel("main_menu");
            }

            if (GUI.Button(new Rect(510, 570, 260, 60), string.Empty, restart))
            {
                if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(hit_sound);
                // Restart shows the interstitial before reloading the level, whose Start requests
                // the next one.
                admobController.SendMessage("show_admob_interstitial");
                Application.LoadLevel(Application.loadedLevelName);
            }
            
        }
        else if (isGamePaused)
        {
            GUI.DrawTexture(new Rect(250, 150, 740, 540), game_pause);            
            if (GUI.Button(new Rect(500, 520, 275, 70), string.Empty, mainmenu))
            {
                if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(hit_sound);
                Application.LoadLevel("main_menu");
                PlayerPrefs.SetInt("showVideo", 1);
            }

            if (GUI.Button(new Rect(500, 420, 275, 70), string.Empty, restart))
            {
                if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(hit_sound);
                Application.LoadLevel(Application.loadedLevelName);
            }


            // Resume is the only button here that restores timeScale; restart relies on Start in
            // the reloaded level to set it back.
            if (GUI.Button(new Rect(500, 320, 275, 70), string.Empty, resume))
            {
                if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(hit_sound);
                isGamePaused = false;
                Time.timeScale = 1;
            }
        }
        else
        {
            // Spin screen. While the pad is held, a moved touch sets hp from its y and hph from
            // its x. Both are clamped on every pass, and the dot is drawn at (hph, 740 - hp), so
            // higher touches draw it higher up.
            if (cue_point)
            {
                GUI.DrawTexture(new Rect(0, 0, native_width, native_height), dark);
                if (GUI.RepeatButton(new Rect(native_width / 2 - 200, native_height / 2 - 200, 400, 400), string.Empty, pont))
                {
                    if (Input.touchCount > 0)
                    {
                        Touch touch = Input.GetTouch(0);
                        TouchPhase phase = touch.phase;
                        if (phase == TouchPhase.Moved)
                        {
                            endPos = touch.position;
                            hp = endPos.y;
                            hph = endPos.x;
                        }
                    }
                }
                hp = Mathf.Clamp(hp, 220, 520);
                hph = Mathf.Clamp(hph, 500, 720);
                GUI.DrawTexture(new Rect(hph, 740 - hp, 60, 60), dot);

                if (GUI.Button(new Rect(1050, 680, 176, 70), string.Empty, done))
                {
                    // Maps hp onto bounciness: 220 gives about -0.003, 370 gives 0.33 + 50 / 300 ≈
                    // 0.497, and 520 gives about 0.997.
                    metal.bounciness = (hp - 320) / 300 + 0.33f;                    
                    cue_point = false;
                }
                
            }            

            if (mset)
            {
                // Placement prompt with its Done button.
                GUI.Label(new Rect(0, 200, native_width, 100), "Place The CueBall...", cStyle);

                if (GUI.Button(new Rect(580, 300, 176, 70), string.Empty, done))
                {
                    // Ending placement, the balls are looked up again, since Update may have made
                    // new colour instances, and unfrozen. player1 is toggled to offset the toggle
                    // regen makes when nothing is pending. regen then books any foul and sets up
                    // the shot.
                    mset = false;

                    red1 = GameObject.Find("red1");
                    red2 = GameObject.Find("red2");
                    red3 = GameObject.Find("red3");
                    red4 = GameObject.Find("red4");
                    red5 = GameObject.Find("red5");
                    red6 = GameObject.Find("red6");
                    red7 = GameObject.Find("red7");
                    red8 = GameObject.Find("red8");
                    red9 = GameObject.Find("red9");
                    red10 = GameObject.Find("red10");

                    yellow = GameObject.Find("yellow(Clone)");
                    green = GameObject.Find("green(Clone)");
                    brown = GameObject.Find("brown(Clone)");
                    blue = GameObject.Find("blue(Clone)");
                    pink = GameObject.Find("pink(Clone)");
                    black = GameObject.Find("black(Clone)");

                    if (red1 != null) red1.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red2 != null) red2.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red3 != null) red3.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red4 != null) red4.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red5 != null) red5.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red6 != null) red6.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red7 != null) red7.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red8 != null) red8.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red9 != null) red9.rigidbody.constraints = RigidbodyConstraints.None;
                    if (red10 != null) red10.rigidbody.constraints = RigidbodyConstraints.None;

                    if (yellow != null) yellow.rigidbody.constraints = RigidbodyConstraints.None;
                    if (green != null) green.rigidbody.constraints = RigidbodyConstraints.None;
                    if (brown != null) brown.rigidbody.constraints = RigidbodyConstraints.None;
                    if (blue != null) blue.rigidbody.constraints = RigidbodyConstraints.None;
                    if (pink != null) pink.rigidbody.constraints = RigidbodyConstraints.None;
                    if (black != null) black.rigidbody.constraints = RigidbodyConstraints.None;

                    if (Global.player1) Global.player1 = false; else Global.player1 = true;
                    regen();
                    
                }
            }
            if (!mset)
            {
                if (Global.mode == 1)
                {
                
                	// patti or gpatti marks whose turn it is.
                	if(Global.player1) GUI.DrawTexture(new Rect(370, 80, 630, 55), patti);
                	else GUI.DrawTexture(new Rect(370, 80, 630, 55), gpatti);
                
                	// Each alignment change applies to the label after it: name2 draws
                	// right-aligned, while the scores and the next pass's name1 draw left-aligned.
                	GUI.Label(new Rect(150, 105, 200, 200), Global.name1, labelStyle);labelStyle.alignment = TextAnchor.UpperRight;
                	GUI.Label(new Rect(880, 105, 200, 200), Global.name2, labelStyle);labelStyle.alignment = TextAnchor.UpperLeft;
                
                	GUI.Label(new Rect(635, 93, 200, 200), score1.ToString(), labelStyle);
                	GUI.Label(new Rect(720, 93, 200, 200), score2.ToString(), labelStyle);
                
                    // Ball-on icon beside the current player; the red icon sits at a different
                    // spot from the others.
                    if (Global.player1)
                    {
                    	if (red) GUI.DrawTexture(new Rect(530, 85, 50, 50), nred);
                    	else if(any) GUI.DrawTexture(new Rect(495, 60, 50, 50), nany);
                    	else if(yel) GUI.DrawTexture(new Rect(495, 60, 50, 50), nyellow);
                        else if (gre) GUI.DrawTexture(new Rect(495, 60, 50, 50), ngreen);
                        else if (bro) GUI.DrawTexture(new Rect(495, 60, 50, 50), nbrown);
                        else if (blu) GUI.DrawTexture(new Rect(495, 60, 50, 50), nblue);
                        else if (pin) GUI.DrawTexture(new Rect(495, 60, 50, 50), npink);
                        else if (bla) GUI.DrawTexture(new Rect(495, 60, 50, 50), nblack);
                    }
                    else
                    {
                    	if (red) GUI.DrawTexture(new Rect(780, 85, 50, 50), nred); 
                    	else if(any) GUI.DrawTexture(new Rect(740, 60, 50, 50), nany);
                    	else if(yel) GUI.DrawTexture(new Rect(740, 60, 50, 50), nyellow);
                        else if (gre) GUI.DrawTexture(new Rect(740, 60, 50, 50), ngreen);
                        else if (bro) GUI.DrawTexture(new Rect(740, 60, 50, 50), nbrown);
                        else if (blu) GUI.DrawTexture(new Rect(740, 60, 50, 50), nblue);
                        else if (pin) GUI.DrawTexture(new Rect(740, 60, 50, 50), npink);
                        else if (bla) GUI.DrawTexture(new Rect(740, 60, 50, 50), nblack);
                    }


                    GUI.DrawTexture(new Rect(370, 83, 80, 54), flags[Global.p1]);
                    GUI.DrawTexture(new Rect(940, 83, 80, 54), flags[Global.p2]);
                }
                else
                {
                    // Other modes show one panel with the sum of both scores.
                    GUI.DrawTexture(new Rect(430, 100, 356,90), spatti);
                    GUI.Label(new Rect(720, 125, 200, 200), (score2 + score1).ToString(), labelStyle);
                }
            }
            // The shot controls show only while a shot is ready and neither the spin screen nor
            // the play-again prompt is open; while they are hidden, turn_time is held at 3.
            if (btn && !cue_point && !wari_change)
            {
                // Opens the spin screen with the dot centred: 370 and 610 are the midpoints of the
                // hp and hph clamp ranges.
                if (GUI.Button(new Rect(20, 200, 100, 100), string.Empty, point))
                {
                    hp = 370;
                    hph = 610;
                    cue_point = true;
                }

                // Pausing sets timeScale to 0, which halts FixedUpdate and WaitForSeconds; OnGUI
                // still runs, so the pause screen keeps working.
                if (GUI.Button(new Rect(1150, 150, 55, 55), string.Empty, pause))
                {
                    admobController.SendMessage("show_admob_interstitial");
                    Time.timeScale = 0;
                    isGamePaused = true;
                }

                if (Global.mode == 1)
                {
                    if (Global.player1)
                    {
                        // turn_time drops at half speed, so the 3 it is reset to below keeps the
                        // turn banner up for about 6 s.
                        turn_time -= Time.deltaTime / 2;
                        if (turn_time > 0) GUI.Label(new Rect(0, 120, native_width, 100), Global.name1 + "'s Turn...", cStyle);
                    }
                    else
                    {
                        turn_time -= Time.deltaTime / 2;
                        if (turn_time > 0) GUI.Label(new Rect(0, 120, native_width, 100), Global.name2 + "'s Turn...", cStyle);
                    }


                }

                // One chalk button, whose style shows the level; pressing it at any level resets
                // chalk to 900.
                if (clevel == 900)
                {
                    if (GUI.Button(new Rect(20, 390, 100, 100), string.Empty, l1))
                    {
                        if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(chalk);
                        clevel = 900;
                    }
                }
                else if (clevel == 800)
                {
                    if (GUI.Button(new Rect(20, 390, 100, 100), string.Empty, l2))
                    {
                        if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(chalk);
                        clevel = 900;
                    }
                }
                else if (clevel == 600)
                {
                    if (GUI.Button(new Rect(20, 390, 100, 100), string.Empty, l3))
                    {
                        if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(chalk);
                        clevel = 900;
                    }
                }
                else if (clevel == 400)
                {
                    if (GUI.Button(new Rect(20, 390, 100, 100), string.Empty, l4))
                    {
                        if (PlayerPrefs.GetInt("sound") == 0) audio.PlayOneShot(chalk);
                        clevel = 900;
                    }
                }

                // Camera toggle: switching top_cam off clears mycam and tcam, and switching it on
                // sets both.
                if (top_cam.active == true)
                {
                    if (GUI.Button(new Rect(20, 550, 100, 100), string.Empty, camu_t))
                    {
                        top_cam.SetActive(false);
                        tcam = false;
                        mycam = false;
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(20, 550, 100, 100), string.Empty, camu_3d))
                    {
                        top_cam.SetActive(true);
                        tcam = true;
                        mycam = true;
                    }
                }

                // The power bar is 410 high. The fill is drawn upward from y 605 with height -82 ×
                // power, so power 5 fills exactly 410.
                GUI.DrawTexture(new Rect(1228, 195, 20, 410), pb_bg);
                // RepeatButton is true while held; holding sets aiming to false, which also stops
                // drag aiming in Update.
                if (GUI.RepeatButton(new Rect(native_width - 168, native_height - 168, 100, 100), string.Empty, hit_btn) && !flik)
                {
                    aiming = false;
                    // Power oscillates. Lerp clamps t at 1, so power reaches exactly 5 after
                    // one second held (0.4 s → 2), then ramps back to 0, and so on. The exact ==
                    // tests rely on that clamping.
                    if (inc_dec % 2 == 0)
                    {
                        power_time += Time.deltaTime;
                        power = Mathf.Lerp(0, 5, power_time);
                        if (power == 5)
                        {
                            power_time = 0;
                            inc_dec = inc_dec + 1;
                        }
                    }
                    else
                    {
                        power_time += Time.deltaTime;
                        power = Mathf.Lerp(5, 0, power_time);
                        if (power == 0)
                        {
                            power_time = 0;
                            inc_dec = inc_dec + 1;
                        }
                    }
                    GUI.DrawTexture(new Rect(1230, 605, 20, -82 * power), pb);
                }
                else if (Event.current.type == EventType.Repaint)
                {
                    // Release is the first Repaint pass in which the button isn't held while
                    // aiming is still false. aiming goes true at once, so each release starts
                    // action only once.
                    if (!aiming)
                    {
                        aiming = true;
                        // The ramp is reset so the next charge starts rising from 0; power keeps
                        // its value for action.
                        power_time = 0;
                        inc_dec = 0;
                        stime = 0;
                        dir = Camera.main.transform.forward;
						if(!flik)StartCoroutine(action());
                    }
                }
            }
            else turn_time = 3;

            if (fol)
            {
                // Foul banner: it grows to 270 × 100 over 2 s, centred on the screen. Example: 1 s
                // in, foul_time is 0.5, which draws 135 × 50 at (572.5, 375).
                rem_time -= Time.deltaTime;
                if (rem_time < 1)
                {
                    // Reset so the next foul starts small with a full 5 s timer.
                    foul_time = 0;
                    fol = false;
                    rem_time = 5; 
                }
                else
                {
                    foul_time += Time.deltaTime / 2;
                    foul_width = Mathf.Lerp(0, 270, foul_time);
                    foul_height = Mathf.Lerp(0, 100, foul_time);
                    GUI.DrawTexture(new Rect(native_width / 2 - foul_width / 2, native_height / 2 - foul_height / 2, foul_width, foul_height), fool);
                }
            }
            // Play-again prompt after a mode 1 foul. regen has already passed the turn, so the
            // prompt names the other player, the one who fouled. Yes toggles player1 back to that
            // player.
            if (wari_change)
            {
                GUI.DrawTexture(new Rect(0, 0, native_width, native_height), dark);
                if(Global.player1) GUI.Label(new Rect(170, 280, 940, 100), "Do you Want " + Global.name2 + " to Play Again?", cStyle);
                else GUI.Label(new Rect(170, 280, 940, 100), "Do you Want " + Global.name1 + " to Play Again?", cStyle);

                // No keeps the turn where regen passed it.
                if (GUI.Button(new Rect(300, 450, 176, 70), string.Empty, no)) wari_change = false;
                if (GUI.Button(new Rect(720, 450, 176, 70), string.Empty, yes))
                {
                    if (Global.player1) Global.player1 = false; else Global.player1 = true;
                    wari_change = false;
                }
            }
        }
	}

	public void Main ()
	{
	}
}
