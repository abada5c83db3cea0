/*
 * Drives the menu screen: one component owns the page being shown, the page being switched to and
 * a shared fade, and it routes every GUI-camera tap to a handler picked by menu_state. A switch
 * runs in three stages. SwithTo marks the target and broadcasts onWlot and onWylot. onWylotEnd
 * moves the GUI camera onto the target page. onWlotEnd makes the target current and copies its
 * IdentyfikatorMenu into menu_state, and taps are ignored from SwithTo until then. Update also
 * reacts to one-shot PlayerPrefs flags, shows a returning-player message at most once, and drops
 * from the panel to standby after five idle seconds.
 */
using System.Collections;
using UnityEngine;

public class GameMenu : MonoBehaviour {
    public Material[] FadeMaterials;
    public float Fade;
    public GameObject GUICameraHandler;
    public Camera GUICamera;
    /// <summary>
    /// Set in Awake; a second instance logs an error and then replaces the first.
    /// </summary>
    public static GameMenu instance;
    /// <summary>
    /// Changed only in onWlotEnd, from the new page's IdentyfikatorMenu; HandleButton, the idle
    /// timeout and MenuMode in Update all read it.
    /// </summary>
    public MenuState menu_state;
    /// <summary>
    /// True from SwithTo (and from Start) until onWlotEnd; while it is set, Update ignores both
    /// presses and releases.
    /// </summary>
    bool menu_is_being_switched;
    /// <summary>
    /// Guards the returning-player check in Update so that it runs at most once for this instance.
    /// </summary>
    bool rewelcome;
    public string MailTopic;
    public TextAsset MailText1;
    // Menu pages
    public MenuPage StandbyPage;
    public MenuPage LoadingPage;
    public MenuPage PanelPage;
    public MenuPage InventoryPage;
    public MenuPage ThemesPage;
    public MenuPage IAPPage;
    public MenuPage CreditsPage;
    public MenuPage OptionsPage;
    public MenuPage HelpPage;
    public MenuPage PhotoShootPage;

    /// <summary>
    /// The page currently shown. TargetMenu is the page a switch is heading to, and the two become
    /// equal in onWlotEnd.
    /// </summary>
    public MenuPage AktywneMenu;
    MenuPage TargetMenu;

    /// <summary>
    /// Time of the last switch or of the last Food or MoveItem press; the panel's five-second idle
    /// timeout counts from here.
    /// </summary>
    float menu_switch_time;

    /// <summary>
    /// MoveItemsMode and KarmienieMode are set by the panel's MoveItem and Food buttons, and
    /// NewItemMode is cleared on every accepted press or release. While any of them is true, the
    /// panel does not time out to standby.
    /// </summary>
    public bool MoveItemsMode;
    public bool KarmienieMode;
    public bool MenuMode;
    public bool NewItemMode;

    public Camera PhotoCamera;
    public RenderTexture PhotoTexture;
    /// <summary>
    /// Set by the ChangeName button and polled by KeyboardHandler until it reports done.
    /// </summary>
    public iPhoneKeyboard keyboard;

    void Awake(){
        if(instance!=null)
            Debug.Log( "Error:  Already an instance of a manager.  Should only be one", this);
        instance = this;

        menu_is_being_switched = false;
        rewelcome = false;
        // GUIClock is reset to 0 every time the menu wakes.
        PlayerPrefs.SetInt("GUIClock",0);
    }

    /// <summary>
    /// Both branches park the GUI camera on the loading page. On first run, the switch to standby
    /// is left to Update, which sees the Standby Text flag set to 1 here; otherwise the panel is
    /// primed as the target directly. Input stays blocked until the first onWlotEnd.
    /// </summary>
    void Start() {
        menu_is_being_switched = true;


        if(PlayerPrefs.GetInt("FirstTime",0)==0){
            MoveGUICamera( LoadingPage);
            TargetMenu = StandbyPage;

            PlayerPrefs.SetInt("Standby Text", 1);
        } else {
            MoveGUICamera( LoadingPage);
            TargetMenu = PanelPage;
            TargetMenu.Aktywne = true;
            TargetMenu.BroadcastMessage("onWlot",SendMessageOptions.DontRequireReceiver);
        }

        setFade(1);
        // Fade is set as well as the materials because Update reapplies Fade every frame, which
        // would overwrite a value set only on the materials.
        Fade = 1;
        menu_switch_time = Time.time;
        animation.Play( "Fade In Long");

        MoveItemsMode = false;
        KarmienieMode = false;
        MenuMode = false;
    }

    void Update() {
        setFade(Fade);

        // Runs once all of these hold: points above 1, not demo, more than two seconds since level
        // load, and no queued new items. A missing MinutOdWlaczenia key gives -1 and shows
        // nothing. Below 120 there is a 15% chance (Random.value above 0.85) of Rewelcome1. Above
        // 2880 Rewelcome2 always shows, for example at 3000, and values in between show nothing.
        // rewelcome is set either way.
        if( !rewelcome && SaveGame.Points>1 && PlayerPrefs.GetInt("Demo")==0 && Time.timeSinceLevelLoad>2f && !NewItemQueue.instance.new_items_available){
            int mins = PlayerPrefs.GetInt("MinutOdWlaczenia",-1);
            if(mins!=-1){
                if(mins<120 && Random.value > 0.85){
                    SwithTo( StandbyPage);
                    StandbyPage.SendMessage("Rewelcome1",SendMessageOptions.DontRequireReceiver);
                    StandbyPage.SendMessage("ShowText",true,SendMessageOptions.DontRequireReceiver);
                } else if(mins>2880){
                    SwithTo( StandbyPage);
                    StandbyPage.SendMessage("Rewelcome2",SendMessageOptions.DontRequireReceiver);
                    StandbyPage.SendMessage("ShowText",true,SendMessageOptions.DontRequireReceiver);
                }
            }
            rewelcome = true;
        }

        // Presses and releases are handled separately, so each Button fires only on the edge its
        // RekcjaNa names. Every Button the ray hits is handled, not only the nearest one.
        if(Input.GetMouseButtonDown(0) && !menu_is_being_switched){
            NewItemMode = false;
            RaycastHit[] hits = Physics.RaycastAll( GUICamera.ScreenPointToRay(Input.mousePosition), Mathf.Infinity, 2048 );
            if(hits.Length>0){
                for(int i=0;i!=hits.Length;i++){
                    Button button = (Button)hits[i].transform.GetComponent( typeof(Button ) );
                    if(button && button.RekcjaNa==Button.eReakcja.OnKeyDown ){
                        HandleButton(button.ButtonID);
                    }
                }
            }
        }

        if(Input.GetMouseButtonUp(0) && !menu_is_being_switched){
            NewItemMode = false;
            RaycastHit[] hits = Physics.RaycastAll( GUICamera.ScreenPointToRay(Input.mousePosition), Mathf.Infinity, 2048 );
            if(hits.Length>0){
                for(int i=0;i!=hits.Length;i++){
                    Button button = (Button)hits[i].transform.GetComponent( typeof(Button ) );
                    if(button && button.RekcjaNa==Button.eReakcja.OnKeyUp ){
                        HandleButton(button.ButtonID);
                    }
                }
            }
        }

        // Standby Text is a one-shot request. A positive value switches to standby and shows that
        // text number; -1 switches to standby with the text hidden and records FirstTime. Both
        // cases reset the key to 0, so each request is handled once.
        int stby_txt = PlayerPrefs.GetInt("Standby Text",0);

        if(stby_txt>0){
            SwithTo( StandbyPage);
            StandbyPage.SendMessage("SetText",stby_txt,SendMessageOptions.DontRequireReceiver);
            StandbyPage.SendMessage("ShowText",true,SendMessageOptions.DontRequireReceiver);
            PlayerPrefs.SetInt("Standby Text",0);
        }
        if(stby_txt==-1){
            PlayerPrefs.SetInt("FirstTime",1);
            SwithTo( StandbyPage);
            PlayerPrefs.SetInt("Standby Text",0);
            StandbyPage.SendMessage("ShowText",false,SendMessageOptions.DontRequireReceiver);
        }

        // MenuMode is true on every page except the panel and standby.
        MenuMode = true;
        if(menu_state==MenuState.Panel || menu_state==MenuState.Standby){
            MenuMode = false;
        }

        // Because SwithTo resets menu_switch_time, this fires at most once per five seconds, even
        // though menu_state still reads Panel until the switch completes.
        if( menu_state==MenuState.Panel && !MoveItemsMode && !KarmienieMode && !NewItemMode &&(Time.time > menu_switch_time + 5f)){
            SwithTo( StandbyPage);
            StandbyPage.SendMessage("ShowText",false);
        }

        if(menu_state==MenuState.Panel || menu_state==MenuState.Standby)
            PlayerPrefs.SetInt("interaction_active",1);
        else
            PlayerPrefs.SetInt("interaction_active",0);
    }

    /// <summary>
    /// Dispatches by the page shown, so the same ButtonID can mean different things on different
    /// pages; a state without a case ignores the tap.
    /// </summary>
    void HandleButton(Buttons button_id) {
        switch(menu_state) {
            case MenuState.Standby :
                HandleStandby(button_id);
                break;
            case MenuState.Panel :
                HandlePanel(button_id);
                break;
            case MenuState.Inventory :
                HandleInventory(button_id);
                break;
            case MenuState.Options :
                HandleOptions(button_id);
                break;
            case MenuState.Credits :
                HandleCredits(button_id);
                break;
            case MenuState.ThemeSelector :
                HandleThemes(button_id);
                break;
            case MenuState.IAP :
                HandleIAP(button_id);
                break;
            case MenuState.Help :
                HandleHelp(button_id);
                break;
            case MenuState.PhotoShoot :
                HandlePhotoShoot(button_id);
                break;
            case MenuState.DemoPage :
                HandleDemoPanel(button_id);
                break;
        }
    }

    /// <summary>
    /// Buy opens the store page, Trailer opens an in-app web view, and Later goes to the loading
    /// page, whose onWlotEnd then reloads the level.
    /// </summary>
    void HandleDemoPanel(Buttons button_id){
        if(button_id==Buttons.DemoBuyGame){
            Application.OpenURL("http://phobos.apple.com/pl/app/iquarium/id327568470?mt=8");
        }
        if(button_id==Buttons.DemoLater){
            SwithTo(LoadingPage);
        }
        if(button_id==Buttons.DemoTrailer){
            EtceteraBinding.showWebPage( "http://www.studio.example/redirect/id_iQuarium_iPhone_lite_video.html");
        }
    }

    void HandlePhotoShoot(Buttons button_id){
        if(button_id==Buttons.MainPanel){
            SwithTo(PanelPage);
        }
        // The upload coroutine keeps running on this component after the switch back to the panel.
        if(button_id==Buttons.MakePhoto){
            StartCoroutine(SendMail());
            SwithTo(PanelPage);
        }
    }

    void HandleStandby(Buttons button_id){
        if(button_id==Buttons.MainPanel){
            SwithTo( PanelPage);
        }
        if(button_id==Buttons.Inventory){
            SwithTo(InventoryPage);
            InventoryPage.SendMessage("OpenInventory");
        }
    }

    /// <summary>
    /// Inventory and Credits also remove the ad banner. Food only acts when feeding is not already
    /// on, and it ends item moving. MoveItem toggles item moving and ends feeding. Both restart the
    /// idle timer.
    /// </summary>
    void HandlePanel(Buttons button_id) {
        if(button_id==Buttons.Inventory){
            SwithTo(InventoryPage);
            InventoryPage.SendMessage("OpenInventory");
            AdBinding.destroyAdBanner();
        }
        if(button_id==Buttons.IAPMenu){
            SwithTo(IAPPage);
            IAPPage.SendMessage("OpenIAP");
        }
        if(button_id==Buttons.ThemesSelector){
            SwithTo(ThemesPage);
            ThemesPage.SendMessage("OpenThemes");
        }
        if(button_id==Buttons.Credits){
            SwithTo(CreditsPage);
            AdBinding.destroyAdBanner();
        }
        if(button_id==Buttons.Food && !KarmienieMode){
            MoveItemsMode = false;
            KarmienieMode = true;
            menu_switch_time = Time.time;
        }
        if(button_id==Buttons.MoveItem){
            if(MoveItemsMode){
                MoveItemsMode = false;
            } else {
                MoveItemsMode = true;
            }
            KarmienieMode = false;
            menu_switch_time = Time.time;
        }
        if(button_id==Buttons.DemoBuyGame){
            Application.OpenURL("http://phobos.apple.com/pl/app/iquarium/id327568470?mt=8");
        }
    }

    /// <summary>
    /// MainPanel is handled here. Every other button, ChangeName included, is forwarded to the
    /// active page's HandleButton before the ChangeName check opens the keyboard prefilled with the
    /// stored fish name, which defaults to Fish.
    /// </summary>
    void HandleInventory(Buttons button_id) {

        if( button_id==Buttons.MainPanel ){
            PlayerPrefs.SetInt("FirstTime",1);
            Shop.instance.OnLeave();
            SwithTo(PanelPage);
        } else {
            AktywneMenu.SendMessage("HandleButton",button_id);
        }

        if(button_id==Buttons.ChangeName){
            string fish_name = PlayerPrefs.GetString( "Fish Name", "Fish" );
            keyboard = iPhoneKeyboard.Open( fish_name, iPhoneKeyboardType.Default);
            StartCoroutine( KeyboardHandler() );


        }
    }

    /// <summary>
    /// Waits 0.1 s, allows all four orientations while the keyboard is up, and polls each frame
    /// until it is done. It then stores the text as the fish name and turns autorotation off again.
    /// The inventory page is told to refresh the name even when no keyboard was opened.
    /// </summary>
    IEnumerator KeyboardHandler() {
        yield return new WaitForSeconds(0.1f);

        iPhoneKeyboard.autorotateToLandscapeLeft = true;
        iPhoneKeyboard.autorotateToLandscapeRight = true;
        iPhoneKeyboard.autorotateToPortrait = true;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = true;

        if( keyboard!=null){
            while (!keyboard.done) yield return null;

            PlayerPrefs.SetString("Fish Name",keyboard.text);
        }
        InventoryPage.SendMessage("UpdateFishName",SendMessageOptions.DontRequireReceiver );

        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
    }

    /// <summary>
    /// Options and Help are entered from the credits page, so their MainPanel button returns to
    /// credits rather than to the panel.
    /// </summary>
    void HandleOptions(Buttons button_id) {
        if(button_id==Buttons.MainPanel){
            SwithTo(CreditsPage);
        } else {
            OptionsPage.SendMessage("HandleOptions",button_id);
        }
    }

    void HandleCredits(Buttons button_id) {
        if(button_id==Buttons.MainPanel){
            SwithTo(PanelPage);
        }
        if(button_id==Buttons.MoreGames){
            EtceteraBinding.showWebPage( "http://www.studio.example/redirect/id_iQuarium_iPhone_lite_more.html");
        }
        if(button_id==Buttons.Options){
            SwithTo(OptionsPage);
        }
        if(button_id==Buttons.Help){
            SwithTo(HelpPage);
        }
        if(button_id==Buttons.OnlineHelp){
            EtceteraBinding.showWebPage("http://studio.example/iQuarium/faq/");
        }
        // Email hides the standby text and moves to the photo page; the photo itself is sent from
        // there with MakePhoto.
        if(button_id==Buttons.SendEmail){
            StandbyPage.SendMessage("ShowText",false);
            SwithTo(PhotoShootPage);
        }
    }
    /// <summary>
    /// Copies PhotoTexture into a temporary Texture2D by making it the active render target and
    /// reading its pixels, encodes it as PNG and frees the copy. The upload uses a fresh GUID as
    /// file name and a folder field made of the current day, month and four-digit year. If the
    /// request errors, the coroutine ends with no mail. Otherwise MailText1 is used as a format
    /// string whose {0} becomes folder/name, and the mail composer opens with an empty recipient
    /// and MailTopic as subject.
    /// </summary>
    IEnumerator SendMail(){
        RenderTexture src = PhotoTexture;
         RenderTexture.active = src;
        Texture2D t = new Texture2D(src.width, src.height, TextureFormat.ARGB32, false);
        t.ReadPixels(new Rect(0, 0, src.width, src.height), 0, 0);
        byte[] bytess = t.EncodeToPNG();
        Destroy(t);

        string name = System.Guid.NewGuid().ToString();

        System.DateTime d = System.DateTime.Now;
        string mypath = string.Format("{0:ddMMyyyy}",d);

        WWWForm form = new WWWForm(); 
        form.AddField("mypath", mypath);
        form.AddBinaryData("fileUpload", bytess, name, "image/png");

        string url = "http://www.photo-upload.example/iQuariumCodersStuff/uploadLite.php"; 
        WWW w = new WWW(url, form);
        print("send");
        // wait until the download is done 
        yield return w;
        print("done");
        print(w.text); 
        if(w.error != null){
            yield break;
        }
        string maill = MailText1.text;
        maill = string.Format(maill,mypath +"/"+name);
              
        EtceteraBinding.showMailComposer( string.Empty, MailTopic, maill, true );

        

    }

    /// <summary>
    /// SelectTheme tells the themes page, closes it and goes to the loading page, whose onWlotEnd
    /// reloads the level.
    /// </summary>
    void HandleThemes(Buttons button_id) {
        if(button_id==Buttons.MainPanel){
            SwithTo(PanelPage);
            ThemesPage.SendMessage("CloseThemes",SendMessageOptions.DontRequireReceiver );
        }
        if(button_id==Buttons.SelectTheme){
            ThemesPage.SendMessage("SelectTheme",SendMessageOptions.DontRequireReceiver );
            ThemesPage.SendMessage("CloseThemes",SendMessageOptions.DontRequireReceiver );
            SwithTo(LoadingPage);
        }
    }
	
    /// <summary>
    /// Buttons other than MainPanel reach the IAP page first, so its HandleIAP reads the current
    /// selection and starts the product request before CloseIAP runs. On BuyIAP the menu then
    /// closes the page, shows the wait indicator and returns to the panel.
    /// </summary>
    void HandleIAP(Buttons button_id) {
        if(button_id==Buttons.MainPanel){
            IAPPage.SendMessage("CloseIAP",SendMessageOptions.DontRequireReceiver );
            SwithTo(PanelPage);
        } else {
            IAPPage.SendMessage("HandleIAP",button_id);
            if(button_id==Buttons.BuyIAP){
                IAPPage.SendMessage("CloseIAP",SendMessageOptions.DontRequireReceiver );
                EtceteraBinding.showBezelActivityViewWithLabel("Please Wait...");
                SwithTo(PanelPage);
            }
        }
    }

    void HandleHelp(Buttons button_id) {
        if(button_id==Buttons.MainPanel){
            SwithTo(CreditsPage);
        }
    }

    /// <summary>
    /// Starts a switch. It blocks input and refreshes the shop's new-item state when heading to the
    /// panel or inventory. It marks the target active so that pages checking Aktywne start
    /// updating, restarts the Fade In clip, and sends onWlot to the target and onWylot to the
    /// current page. The switch completes only after onWylotEnd and then onWlotEnd are called;
    /// calling SwithTo again before that retargets it.
    /// </summary>
    public void SwithTo( MenuPage next_menu ) {
        menu_is_being_switched = true;

        if(next_menu==PanelPage || next_menu==InventoryPage){
            if(Shop.instance)
                Shop.instance.UpdateNewItems();
        }

        TargetMenu                              = next_menu;
        TargetMenu.Aktywne                      = true;
        animation.Stop();
        animation.Play("Fade In");
        TargetMenu.BroadcastMessage("onWlot",SendMessageOptions.DontRequireReceiver );
        AktywneMenu.BroadcastMessage("onWylot",SendMessageOptions.DontRequireReceiver);

        menu_switch_time = Time.time;
    }

    /// <summary>
    /// Changes only the alpha of each material's _Color; these are material assets, so every
    /// renderer sharing one fades with it.
    /// </summary>
    public void setFade( float fade ) {
        for(int i=0;i!=FadeMaterials.Length;i++){
            Color color = FadeMaterials[i].GetColor("_Color");
            color.a = fade;
            FadeMaterials[i].SetColor("_Color",color);
        }
    }

    /// <summary>
    /// Second stage: plays Fade Out, jumps the GUI camera to the target page, notifies both pages
    /// and marks the old page inactive. AktywneMenu still points at the old page until onWlotEnd.
    /// </summary>
    public void onWylotEnd() {
        animation.Stop();
        animation.Play("Fade Out");
        MoveGUICamera( TargetMenu );

        AktywneMenu.BroadcastMessage("onWylotEnd",SendMessageOptions.DontRequireReceiver );
        TargetMenu.BroadcastMessage("onWlotStart",SendMessageOptions.DontRequireReceiver );
        AktywneMenu.Aktywne = false;

    }

    /// <summary>
    /// Last stage: a loading-page target schedules the level load 1.1 s later. The target then
    /// becomes the active page, input is unblocked, and menu_state follows the page's
    /// IdentyfikatorMenu.
    /// </summary>
    public void onWlotEnd() {

        if(TargetMenu==LoadingPage){
            Invoke("LoadQuariumLevel",1.1f);
        }
        AktywneMenu = TargetMenu;

        menu_is_being_switched = false;
        menu_state = AktywneMenu.IdentyfikatorMenu;
        AktywneMenu.BroadcastMessage("onWlotEnd",SendMessageOptions.DontRequireReceiver  );
    }

    void LoadQuariumLevel(){
            Application.LoadLevel("iQuarium");
    }

    /// <summary>
    /// In the editor, selecting this object snaps the GUI camera onto the active page.
    /// </summary>
    void OnDrawGizmosSelected(){
        if(AktywneMenu){
            MoveGUICamera (AktywneMenu);
        }
    }
    /// <summary>
    /// Only x and y follow the page; the handler keeps its own z, so the camera's depth never
    /// changes.
    /// </summary>
    void MoveGUICamera( MenuPage target ){
        Vector3 pos = GUICameraHandler.transform.position;
        pos.x = target.transform.position.x;
        pos.y = target.transform.position.y;
        GUICameraHandler.transform.position = pos;
    }
}
