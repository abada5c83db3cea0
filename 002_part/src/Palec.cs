/*
 * Turns the left mouse button into a world-space pointer whose behaviour depends on the GameMenu
 * mode flags. In move-items mode a press broadcasts "Grabbed" to whatever the ray hits. In feeding
 * mode a press spawns the food prefab chosen by SaveGame.FoodColor, registers it with
 * AkcjeUzytkownika and leaves feeding mode. Otherwise, while the button is held, the object
 * follows the pointer, steers the camera target, emits particles and counts held frames.
 */
using UnityEngine;

public class Palec : MonoBehaviour {
	
	public static Palec instance;
	
	private int hold_counter;
	private ParticleEmitter emiter;
	private AudioSource Puk;
	
	public GameObject JedzenieOrange;
	public GameObject JedzenieBlue;
	public GameObject JedzenieCitron;
	
	/// <summary>
	/// 0 when idle, 1 once the button has been held for more than 25 consecutive frames; it drops
	/// back to 0 in the frame the hold ends.
	/// </summary>
	public int state;
		
	void Awake () {
		if (instance != null)
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		instance = this;
		state = 0;
		
	}		 
	
	// Use this for initialization
	void Start () {
		
		Puk=Camera.main.gameObject.GetComponent<AudioSource>();
		
		emiter=(ParticleEmitter)this.GetComponent(typeof(ParticleEmitter));
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameMenu.instance.MoveItemsMode&&Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity,16384))
			{
				hit.transform.gameObject.BroadcastMessage("Grabbed",SendMessageOptions.DontRequireReceiver);
				
			}
			
		}
		
		if(GameMenu.instance.KarmienieMode){
				
			RaycastHit[] hits= Physics.RaycastAll(GameMenu.instance.GUICamera.ScreenPointToRay(Input.mousePosition), Mathf.Infinity,2048) ;
			
			// A pointer over the GUI swallows the click, and returning here also skips the hold
			// and particle handling below for this frame.
			if(hits.Length>0) return;
			
			if(Input.GetMouseButtonDown(0)){
				
				GameObject res=JedzenieOrange;
				// Any FoodColor other than 1 or 2 leaves the orange prefab.
				if(SaveGame.FoodColor==0) res=JedzenieOrange;
				if(SaveGame.FoodColor==1) res=JedzenieBlue;
				if(SaveGame.FoodColor==2) res=JedzenieCitron;
				
				if(res!=null)
				{
					GameObject go =(GameObject)Object.Instantiate(res);
				
					go.transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,Random.Range(160f,200f)));
				
					go.name="Jedzenie"+Random.Range(0,100).ToString();
				
					AkcjeUzytkownika.instance.AddJedzenie(go);
					PlayerPrefs.SetInt("Statistics_Feed",PlayerPrefs.GetInt("Statistics_Feed")+1);
				
					GameMenu.instance.KarmienieMode=false;
				}

			}
		}

		
		if(Input.GetMouseButton(0)&&!GameMenu.instance.MenuMode){
			
			transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,130));
			CameraControl.instance.static_camera_target=transform.position;
			
			
		}
		
		if(Input.GetMouseButtonDown(0)&&!GameMenu.instance.KarmienieMode&&!GameMenu.instance.MoveItemsMode&&!GameMenu.instance.MenuMode&&Puk!=null){
			// Stopping before Play restarts the sound from its beginning on every press.
			Puk.Stop();
			Puk.Play();
		}
		
		
		if(Input.GetMouseButton(0)&&!GameMenu.instance.KarmienieMode&&!GameMenu.instance.MoveItemsMode&&!GameMenu.instance.MenuMode){
			emiter.emit=true;
			
			transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,130));
			CameraControl.instance.static_camera_target=transform.position;
			
			
			// Counts frames, not seconds. At 60 frames per second state becomes 1 after about 0.43
			// s, and the statistic rises once every 401 frames of unbroken holding.
			hold_counter++;
			
			if(hold_counter>25){
				state=1;
			}
			
			if(hold_counter>400){
				hold_counter=0;
				PlayerPrefs.SetInt("Statistics_PlayWith",PlayerPrefs.GetInt("Statistics_PlayWith")+1); 
			}
		}
		else{
        
			state=0;
			hold_counter=0;
			emiter.emit=false;
		}
	}
}
