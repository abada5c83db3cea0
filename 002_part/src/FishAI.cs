/*
 * Steers one fish each frame from its current AI state, its obstacle rays and a wandering goal
 * point. Update first eases the target and ticks SM. It then branches on the current state's
 * state_id to set speed targets and choose the goal los_poz, and it sends events through
 * processEvent (food in range, clicks, finger near or far, eaten, hidden). PlynDoPrzodu and
 * PatrzNaCel turn the goal and the probe flags into a speed target and turn impulses. UpdateFish
 * blends these into rotation and position, clamps the fish to a box, drives the animations and
 * pushes it away from the nearest fish. TheTarget eases toward los_poz, so a new goal is reached
 * gradually.
 */
using UnityEngine;

public class FishAI : MonoBehaviour {
    public int FishID;
    public float AkutalnyTimer;
    public string AkutalneAI;

    //sondy
    private bool probe_forward_near;
    private bool probe_forward;
    private bool probe_forward_left;
    private bool probe_forward_right;
    private bool probe_left;
    private bool probe_right;
    private int probe_blocked_counter;
    private Vector3 probe_ray_forward;
    private Vector3 probe_ray_forward_left;
    private Vector3 probe_ray_forward_right;
    private Vector3 probe_ray_left;
    private Vector3 probe_ray_right;

    public Randomizer RandPredkosci;
    public Randomizer RandSkrecania;
    private Inertia  sila_dryfu;

    /// <summary>
    /// Added to the position in every UpdateFish, scaled by sila_dryfu. Only DryfujDoCelu sets it,
    /// with z zeroed.
    /// </summary>
    public Vector3 kierunek_dryfu;

    /// <summary>
    /// Loses 5% toward zero in every UpdateFish, so PlynDoPrzodu or PatrzNaCel must keep refreshing
    /// it for the fish to keep moving.
    /// </summary>
    public Vector3 kierunek_ruchu;
    /// <summary>
    /// Rotated about world up each frame, with its y overwritten by pitch, and then fed to
    /// LookRotation as the facing.
    /// </summary>
    public Vector3 kierunek_patrzenia;
    public float predkosc_ruchu;
    public float predkosc_ruchu_target;
    private float predkosc_ruchu_reset;

    private float up_axis_rotation;
    private float right_axis_rotation;
    private Inertia up_axis_rotation_inertia;
    private Inertia right_axis_rotation_inertia;

    private float decyzja_time;
    /// <summary>
    /// While true, PlynDoPrzodu skips all steering so that a back-off move can play out. Update
    /// clears it once blokada_time reaches zero.
    /// </summary>
    private bool blokada;
    private float blokada_time;
    private Inertia speed_impulse;
    /// <summary>
    /// Speeeed multiplies forward movement and Speeeed_Celowania multiplies turning. Both ease
    /// toward the targets that the state branches write.
    /// </summary>
    public float Speeeed;
    public float Speeeed_target;
    public float Speeeed_Celowania;
    public float Speeeed_Celowania_target;

    private Vector3 delta;
    private float timer_rozgladania;
    private float timer_plywania;
    /// <summary>
    /// The point that delta and steering use. It eases toward los_poz in UpdateTarget.
    /// </summary>
    private Vector3 TheTarget;
    private Vector3 los_poz;
    private float next_los_time;

    private float jedzenie_w_zasiegu_timer;

    public Randomizer RandPoziomu;
    private StateMachine SM;
    /// <summary>
    /// Starts at 0, so the first frame in a wandering state passes the &gt;= 0 check, drops below
    /// zero, picks a new goal at once and arms the next countdown.
    /// </summary>
    private float next_losowanie_celu;
    private GameObject MiejsceDoUkrycia;
    /// <summary>
    /// Remembers that palec_dotyka was sent, so that palec_koniec is sent exactly once when the
    /// finger state leaves 1.
    /// </summary>
    private bool palec_active;

    void Awake() {

        up_axis_rotation_inertia = new Inertia();
        right_axis_rotation_inertia = new Inertia();
        sila_dryfu = new Inertia();

        speed_impulse = new Inertia();
        SM = new StateMachine();
        palec_active = false;
    }
    // Use this for initialization
    void Start () {
        // The four base loops share layer 1 in Blend mode, so CrossFade swaps between them. The
        // two turn clips on layer 10 are additive, clamped and always enabled, and UpdateFish
        // scrubs their normalizedTime to bend the body.
        animation["idle"].layer = 1;
        animation["idle"].blendMode = AnimationBlendMode.Blend;
        animation["idle"].wrapMode = WrapMode.Loop;
        animation["idle_middle"].layer = 1;
        animation["idle_middle"].blendMode = AnimationBlendMode.Blend;
        animation["idle_middle"].wrapMode = WrapMode.Loop;
        animation["idle_full"].layer = 1;
        animation["idle_full"].blendMode = AnimationBlendMode.Blend;
        animation["idle_full"].wrapMode = WrapMode.Loop;
        animation["swimming"].layer = 1;
        animation["swimming"].blendMode = AnimationBlendMode.Blend;
        animation["swimming"].wrapMode = WrapMode.Loop;

        animation["turnRight20"].layer = 10;
        animation["turnLeft20"].layer = 10;
        animation["turnRight20"].weight = 1.0f;
        animation["turnLeft20"].weight = 1.0f;
        animation["turnRight20"].blendMode = AnimationBlendMode.Additive;
        animation["turnLeft20"].blendMode = AnimationBlendMode.Additive;
        animation["turnRight20"].wrapMode = WrapMode.ClampForever;
        animation["turnLeft20"].wrapMode = WrapMode.ClampForever;
        animation["turnRight20"].enabled = true;
        animation["turnLeft20"].enabled = true;

        animation.CrossFade("swimming");

        kierunek_ruchu = Vector3.zero;
        kierunek_patrzenia = new Vector3(0,0,-1);
        predkosc_ruchu = 0;
        decyzja_time = Random.Range(0.5f, 2.0f);
        blokada = false;
        // Chooses the first goal. TheTarget starts at the zero vector and eases toward it.
        TargetLosuj();

        //zarejestruj sie
        FishRegister.instance.RegisterFish(this);
	}

    void OnEnable() {
        print("on enable");
        // On the first enable, Start runs afterwards and resets both directions, so these values
        // take effect only when the object is re-enabled.
        kierunek_ruchu = transform.forward;
        kierunek_patrzenia = transform.forward;
    }

	// Update is called once per frame
	void Update () {
        // Target easing runs before the state branches. A branch that writes los_poz changes
        // TheTarget from the next frame.
        UpdateTarget();

        SM.update();
        AkutalneAI = SM.getCurrentState().Nazwa;
        AkutalnyTimer = SM.getCurrentState().timer_w_tym_stanie;

        //wasy....
        UpdateWasy();
        RandPredkosci.Update();
        RandSkrecania.Update();
        RandPoziomu.Update();
        sila_dryfu.Update();
        //chwilowy zryw
        speed_impulse.Update();

        //wektor do celu
        delta = TheTarget - transform.position;
        Debug.DrawLine(transform.position, TheTarget, Color.grey);
        //odetkaj po czasie
        if (blokada_time > 0) {
            blokada_time -= Time.deltaTime;
        } else {
            blokada = false;
        }
        //////////////////////////////klik..................
        if (Palec.instance) {
            if (Palec.instance.state == 1) {
                SM.processEvent(transitionEvent.palec_dotyka);

                palec_active = true;
            } else if (palec_active == true) {
                palec_active = false;
                SM.processEvent(transitionEvent.palec_koniec);
            }
        }
        ///////////////////////////...meditation....
        if (SM.getCurrentState().state_id == aiStateID.plywa_normalnie) { //medituj
            Speeeed_target = 0.8f;
            Speeeed_Celowania_target = 0.9f;
            PlynDoPrzodu();
            //cel na wyciagniecie reki - wykryj jedzenie...
            if (AkcjeUzytkownika.instance &&
                AkcjeUzytkownika.instance.getNearestJedzenie(transform.position) != null) {
                SM.processEvent(transitionEvent.wpadlo_jedzenie);
            }
            //timer losowania celu
            if (next_losowanie_celu >= 0) {
                next_losowanie_celu -= Time.deltaTime;
                if (next_losowanie_celu <= 0) {
                    next_losowanie_celu = Random.Range(3.0f, 8.0f);
                    TargetLosuj();
                }
            }
            if (AkcjeUzytkownika.instance) {
                if (AkcjeUzytkownika.instance.isUciekaj()) {
                    // The flee event fires only when a hiding place is registered. Otherwise
                    // getRandomHidePlace prints and returns null, and the fish keeps wandering.
                    MiejsceDoUkrycia = AkcjeUzytkownika.instance.getRandomHidePlace();
                    if (MiejsceDoUkrycia) {
                        SM.processEvent(transitionEvent.natarczywe_pukanie);
                    }
                }
                if (AkcjeUzytkownika.instance.isPogon()) {
                    SM.processEvent(transitionEvent.pukanie_w_szybke);
                }
            }
        }
        if (SM.getCurrentState().state_id == aiStateID.rozglada_sie) {
            Speeeed_target = 1.0f;
            Speeeed_Celowania_target = 1.0f;
            PatrzNaCel();
            if (AkcjeUzytkownika.instance &&
                AkcjeUzytkownika.instance.getNearestJedzenie(transform.position) != null) {
                SM.processEvent(transitionEvent.wpadlo_jedzenie);
            }
            //timer losowania celu
            if (next_losowanie_celu >= 0) {
                next_losowanie_celu -= Time.deltaTime;
                if (next_losowanie_celu <= 0) {
                    next_losowanie_celu = Random.Range(2.6f, 6.0f);
                    TargetLosuj();
                }
            }
            if (AkcjeUzytkownika.instance && AkcjeUzytkownika.instance.isPogon()) {
                SM.processEvent(transitionEvent.pukanie_w_szybke);
            }
        }
        if (SM.getCurrentState().state_id == aiStateID.plynie_do_palca) {
            Speeeed_target = 1.5f;
            Speeeed_Celowania_target = 1.5f;
            PlynDoPrzodu();
            // Both points snap straight to the finger, bypassing easing, so Palec.instance must
            // exist while in this state.
            TheTarget = Palec.instance.transform.position;
            los_poz = Palec.instance.transform.position;

            // Distance ignores z. Under 4 units sends palec_blisko, the state below sends
            // palec_daleko beyond 9, and between 4 and 9 neither event fires.
            Vector3 d = transform.position - los_poz; d.z = 0;
            if (d.magnitude < 4.0f) {
                SM.processEvent(transitionEvent.palec_blisko);
            }
        }
        if (SM.getCurrentState().state_id == aiStateID.patrzy_na_palec) {
            Speeeed_target = 3.0f;
            Speeeed_Celowania_target = 2.0f;
            PatrzNaCel();
            DryfujDoCelu();
            TheTarget = Palec.instance.transform.position;
            los_poz = Palec.instance.transform.position;

            Vector3 d = transform.position - los_poz; d.z = 0;
            if (d.magnitude > 9.0f) {
                SM.processEvent(transitionEvent.palec_daleko);
            }
        }

        if (SM.getCurrentState().state_id == aiStateID.plynie_do_jedzenia) {
            PlynDoPrzodu();
            Speeeed_target = 2.3f;
            Speeeed_Celowania_target = 4.5f;
            // Zeroing the impulse removes jitter while the fish homes in on food.
            speed_impulse.SetValue(0);

            //szukaj jedzenia....
            GameObject jedzenie = AkcjeUzytkownika.instance.getNearestJedzenie(transform.position);
            if (jedzenie != null) {
                Vector3 pos = jedzenie.transform.position;
                los_poz = pos;
                //zwolnij prez chwila
                if (Vector3.Distance(pos, transform.position) < 6) {
                    Speeeed_target = Speeeed_target * 0.8f;
                    Speeeed_Celowania_target = Speeeed_Celowania_target * 1.5f;
                }
                if (Vector3.Distance(pos, transform.position) < 1.5f) {
                    ZjedzJedzenie(jedzenie);
                }
            } else {
                // Reached when the list is empty or the nearest food is beyond its own distance
                // field. The fish then picks a fresh random goal.
                SM.processEvent(transitionEvent.brak_jedzenia);
                TargetLosuj();
            }
        }
        if (SM.getCurrentState().state_id == aiStateID.patrzy_na_jedzenie) {
            Speeeed_target = 4.0f;
            Speeeed_Celowania_target = 3.5f;
            //szukaj jedzenia....
            GameObject jedzenie = AkcjeUzytkownika.instance.getNearestJedzenie(transform.position);
            if (jedzenie != null) {
                Vector3 pos = jedzenie.transform.position;
                // Food within 60° of the heading and closer than 35 cuts the speed target from 4.0
                // to 0.5. Once the heading is within 2° of the food, zjada is sent.
                if (Vector3.Angle(transform.forward, (pos - transform.position).normalized) < 60
                    && Vector3.Distance(pos, transform.position) < 35) {
                    Speeeed_target = 0.5f;
                }

                los_poz = pos;
                PatrzNaCel();
                if (Vector3.Angle(transform.forward, (pos - transform.position).normalized) < 2) {
                    SM.processEvent(transitionEvent.zjada);
                }
            } else {
                SM.processEvent(transitionEvent.brak_jedzenia);
                TargetLosuj();
            }
        }
        if (SM.getCurrentState().state_id == aiStateID.zjada_pokarm) {
            Speeeed_target = 4.0f;
            PlynDoPrzodu();
            // The event is sent before the bite check, but the state was already read, so food
            // within 2 units is still eaten this frame.
            SM.processEvent(transitionEvent.zjedzony);
            //szukaj jedzenia....
            GameObject jedzenie = AkcjeUzytkownika.instance.getNearestJedzenie(transform.position);
            if (jedzenie != null) {
                Vector3 pos = jedzenie.transform.position;
                if (Vector3.Distance(pos, transform.position) < 2) {
                    ZjedzJedzenie(jedzenie);
                }
            }
        }
        if (SM.getCurrentState().state_id == aiStateID.bezpieczne_miejsce) {
            PlynDoPrzodu();
            Speeeed_target = 3.0f;
            Speeeed_Celowania_target = 2.0f;
            // The fixed goal lies inside the clamp box, at its top y bound of 40.
            los_poz = new Vector3(0, 40, 27);
        }
        if (SM.getCurrentState().state_id == aiStateID.zdenerwowana) {
            Speeeed_target = 1.0f;
            // A new random impulse of 2–5 is set every frame in this state.
            speed_impulse.SetValue(Random.Range(2.0f, 5.0f));
            PlynDoPrzodu();
        }
        // Every fish decrements the shared timer and sends nowy_przedmiot. With two fish, a 2 s
        // timer lasts about 1 s.
        if (AkcjeUzytkownika.instance &&
            AkcjeUzytkownika.instance.NowyPrzemiotTimer > 0) {
            AkcjeUzytkownika.instance.NowyPrzemiotTimer -= Time.deltaTime;
            SM.processEvent(transitionEvent.nowy_przedmiot);    
        }
        // This state calls UpdateFish itself and returns, so the final UpdateFish below does not
        // move the fish a second time.
        if (SM.getCurrentState().state_id == aiStateID.ucieka) {
            PlynDoPrzodu();
            UpdateFish();
            Speeeed_target = 0.8f;
            Speeeed_Celowania_target = 3.0f;
            if(MiejsceDoUkrycia != null) {
                los_poz = MiejsceDoUkrycia.transform.position;

                // When the fish is beyond the hiding spot in z and within 10 units, it drops the
                // impulse and crawls at 0.2. Otherwise an impulse of 2 keeps it moving.
                if (transform.position.z > los_poz.z && Vector3.Distance(transform.position, los_poz) < 10) { //zwalnia przy oazie
                    speed_impulse.SetValue(0);
                    Speeeed_target = 0.2f;
                } else {
                    speed_impulse.SetValue(2);
                }
                // These zeros are set after this frame's UpdateFish has already run, so they first
                // take effect on the next frame.
                if (Vector3.Distance(transform.position, los_poz) < 2) {
                    print("UKRYLA SIE !!!!!!!!!!!!!!!!!!!!!!!!");
                    Speeeed = 0;
                    Speeeed_target = 0.0f;
                    predkosc_ruchu = 0;
                    predkosc_ruchu_target = 0 ;
                    SM.processEvent(transitionEvent.ukryla_sie);
                }
            }

            return;
        }
        ////////////////////////////updejt.................
        UpdateFish();
	}

    private void UpdateFish() {
        //szybkosc target filtr
        Speeeed = Mathf.Lerp(Speeeed, Speeeed_target * SaveGame.instance.mood_speed_modifier, 0.075f);
        Speeeed_Celowania = Mathf.Lerp(Speeeed_Celowania, Speeeed_Celowania_target * SaveGame.instance.mood_speed_modifier, 0.08f);

        up_axis_rotation_inertia.Speed = Speeeed_Celowania + speed_impulse.GetValue();
        up_axis_rotation_inertia.Update();
        right_axis_rotation_inertia.Update();

        Debug.DrawRay(transform.position, transform.right * up_axis_rotation_inertia.GetValue(), Color.magenta);

        //obroty - scalanie w jeden obrot na bazie poprzednich i sandomizowanie ich
        float distance = Mathf.Clamp(delta.magnitude, 10, 1000); //zmniejszamy wplyw obrotu pionowego w odleglosciach mniejszych niz 10
        float speed_imp = speed_impulse.GetValue();
        if (SaveGame.instance.mood_speed_modifier <= 0.5f) speed_imp = 0; //jak rybka nie ma sily to sie nie dygocze

        up_axis_rotation = up_axis_rotation_inertia.GetValue();
        right_axis_rotation = Mathf.Lerp(right_axis_rotation, delta.y * (1 / distance), 0.1f * RandPoziomu.GetValue());
        
            //poziomo obrot
            Quaternion step_rotation = Quaternion.AngleAxis(up_axis_rotation * (Speeeed_Celowania + speed_imp), Vector3.up);
            //zanikanie skretu poziomego i pionowego
            up_axis_rotation = Mathf.Lerp(up_axis_rotation, 0, 0.05f);
            right_axis_rotation = Mathf.Lerp(right_axis_rotation, 0, 0.05f);
        //////////////plynie...........
            //predkosc
            predkosc_ruchu = Mathf.Lerp(predkosc_ruchu, predkosc_ruchu_target, 0.1f);
            //zanikanie predkosci
            kierunek_ruchu = Vector3.Lerp(kierunek_ruchu, Vector3.zero, 0.05f);
            //skrecaj             
            kierunek_patrzenia = step_rotation * kierunek_patrzenia;
            // Pitch comes from overwriting y, so the tilt depends on y relative to the horizontal
            // length of kierunek_patrzenia rather than on a rotation.
            kierunek_patrzenia.y = (right_axis_rotation) * (Speeeed_Celowania + speed_imp * 0.3f);
            transform.rotation = Quaternion.LookRotation(kierunek_patrzenia);
            //idz             
            transform.position += kierunek_ruchu * predkosc_ruchu * (Speeeed + speed_imp);
            transform.position += kierunek_dryfu * sila_dryfu.GetValue();

        Vector3 tpos = transform.position;
        // The box is x ±35, y 5–40, z 10–60. Random goals are drawn inside it (x ±30, y 7–40).
        tpos.x = Mathf.Clamp(tpos.x, -35, 35);
        tpos.y = Mathf.Clamp(tpos.y, 5, 40);
        tpos.z = Mathf.Clamp(tpos.z, 10, 60);
        transform.position = tpos;

        CameraControl.instance.AddTarget(transform.position);

        //odwzrowanie animacji
        animation["turnLeft20"].normalizedTime = Mathf.Lerp(animation["turnLeft20"].normalizedTime, up_axis_rotation / 6, 0.08f);
        animation["turnRight20"].normalizedTime = Mathf.Lerp(animation["turnRight20"].normalizedTime, -(up_axis_rotation / 6), 0.08f);

        //ustalanie trybu rybki - ktora animacja
        if (predkosc_ruchu_target < 0.2f) { //stoi
            if (!animation.IsPlaying("idle_middle")) {
                animation.CrossFade("idle_middle");
            }
        } else if (predkosc_ruchu_target >= 0.2f && predkosc_ruchu_target < 0.4f) { //plynie normalnie
            if (!animation.IsPlaying("idle_full")) {
                animation.CrossFade("idle_full");
            }
        } else if( predkosc_ruchu_target > 0.4f) { //plynie szybko
            if (!animation.IsPlaying("swimming")) {
                animation.CrossFade("swimming");
            }
        }

        //obsluga "kolizji"
        Vector3 nfishpos = FishRegister.instance.GetNearestFishPosition(transform.position);
        float dist = Vector3.Distance(nfishpos, transform.position);
        if (dist < 4) {
            Vector3 direction = nfishpos - transform.position;
            Vector3 nfishpos2 = transform.position - direction * ((1-dist/4) * 0.3f);
            transform.position = nfishpos2;
        }
    }
    /// <summary>
    /// Precedence: a very near hit backs the fish off. A clear path swims along the facing and
    /// turns toward delta. A blocked path picks a side turn from the side probes.
    /// </summary>
    private void PlynDoPrzodu() {
        //predkosc filtrowana losowo
        float predkosc = RandPredkosci.GetValue();
        if (SM.getCurrentState().state_id == aiStateID.plynie_do_jedzenia) {
            // Abs keeps the speed non-negative while heading for food.
            predkosc = Mathf.Abs(predkosc);
        }
        if (!blokada) {

            // A near hit also means the longer forward ray hits, so the else branch below runs in
            // the same call. It may overwrite the speed target and yaw, but it keeps the backward
            // direction unless every side is blocked.
            if (probe_forward_near) {
                predkosc_ruchu_target = predkosc * 0.01f;
                kierunek_ruchu = -kierunek_patrzenia * 0.2f;
                up_axis_rotation_inertia.SetValue(Random.Range(-1f, 1f));
                blokada_time = Random.Range(0.2f, 1.0f);
                blokada = true;
                probe_blocked_counter += 1;
            }

            if (!probe_forward ) {
                predkosc_ruchu_target = predkosc;
                kierunek_ruchu = kierunek_patrzenia;
                right_axis_rotation_inertia.SetValue(delta.y * 2f); //uzaleznij od prawego kierunku
                // The angle is clamped to 50°, and a turn happens only above 20°. At 45°, angle/45
                // = 1, so the impulse is ±1.8 × RandSkrecania. The sign of cross.y chooses the
                // side.
                float agle = Mathf.Clamp(Vector3.Angle(kierunek_patrzenia, delta), 0f, 50f);
			
			
                //strona - jesli nie patrzysz to nie skrecaj
                if (agle > 20f) {
                    agle = agle/45f;
                    if (Vector3.Cross(kierunek_patrzenia, delta).y < 0.0f) {
                        up_axis_rotation_inertia.SetValue(-1.8f * agle * RandSkrecania.GetValue());		
                    } else {
                        up_axis_rotation_inertia.SetValue(1.8f * agle * RandSkrecania.GetValue());
                    }
                }
            } else {
                // The order is forward-left, then forward-right, then right, then left. The right
                // and left turns are 1 + 9 × RandSkrecania, and the last case backs off with a
                // steering lock.
                if( !probe_forward_left ) {
                    up_axis_rotation_inertia.SetValue(-3 * RandSkrecania.GetValue());
                    predkosc_ruchu_target = 0.2f;
                } else if (!probe_forward_right) {
                    up_axis_rotation_inertia.SetValue(3 * RandSkrecania.GetValue());
                    predkosc_ruchu_target = 0.2f;
                } else if (!probe_right) {
                    up_axis_rotation_inertia.SetValue(1 + 9 * RandSkrecania.GetValue());
                    predkosc_ruchu_target = 0.5f;
                } else if (!probe_left) {
                    up_axis_rotation_inertia.SetValue(-(1 + 9 * RandSkrecania.GetValue()));
                    predkosc_ruchu_target = 0.5f;
                } else { //zostal zablokowany - cofnij sie
                    predkosc_ruchu_target = predkosc * 0.1f;
                    kierunek_ruchu = -kierunek_patrzenia;
                    up_axis_rotation_inertia.SetValue(Random.Range(-1f, 1f));
                    blokada_time = Random.Range(0.2f, 1.0f);
                    blokada = true;
                    probe_blocked_counter += 1;
                }
            }
        }
    }

    /// <summary>
    /// Ignores blokada. It stops unless the path ahead is clear and then creeps at 0.3 of the
    /// random speed. It uses the same turn rule as PlynDoPrzodu, but the pitch impulse is delta.y
    /// rather than 2 × delta.y.
    /// </summary>
    private void PatrzNaCel() {
        predkosc_ruchu_target = 0.0f; //dyrygent jest tu ustawiony na stop

        if( ! probe_forward ) {
            predkosc_ruchu_target = RandPredkosci.GetValue() * 0.3f;
            kierunek_ruchu = kierunek_patrzenia;
        }
        right_axis_rotation_inertia.SetValue(delta.y); //uzaleznij od prawego kierunku
        float agle = Mathf.Clamp(Vector3.Angle(kierunek_patrzenia, delta), 0f, 50f);
			
			
        //strona - jesli nie patrzysz to nie skrecaj
        if (agle > 20f) {
            agle = agle/45f;
            if (Vector3.Cross(kierunek_patrzenia, delta).y < 0.0f) {
                up_axis_rotation_inertia.SetValue(-1.8f * agle * RandSkrecania.GetValue());		
            } else {
                up_axis_rotation_inertia.SetValue(1.8f * agle * RandSkrecania.GetValue());
            }
        }
    }
    private void DryfujDoCelu() {
        // z is zeroed after normalising, so the push can be shorter than 1. For example, an offset
        // of (3,0,4) gives (0.6,0,0).
        kierunek_dryfu = (los_poz - transform.position).normalized;
        kierunek_dryfu.z = 0;
        sila_dryfu.SetValue(RandPredkosci.GetValue());
    }

    /// <summary>
    /// Casts six rays from the fish, against layer 13 only: forward 17, forward 0.5, ±25° about the
    /// fish's up 14, and sideways 10. OnDrawGizmos also calls this, so the flags refresh in the
    /// editor.
    /// </summary>
    private void UpdateWasy() {
        probe_ray_forward = transform.forward;
        Quaternion wdl = Quaternion.AngleAxis(-25, transform.up);
            probe_ray_forward_left = wdl * probe_ray_forward * 14;
        Quaternion wdr = Quaternion.AngleAxis(25, transform.up);
            probe_ray_forward_right = wdr * probe_ray_forward * 14;

        probe_ray_right = transform.right * 10;
        probe_ray_left = -transform.right * 10;
        probe_forward = false;
        probe_ray_forward = transform.forward;
        if (Physics.Raycast(transform.position, probe_ray_forward, 17, 1 << 13)) {
            probe_forward = true;
        }
        probe_forward_near = false;
        if (Physics.Raycast(transform.position, probe_ray_forward, 0.5f, 1 << 13)) {
            probe_forward_near = true;
        }
        probe_forward_left = false;
        if (Physics.Raycast(transform.position, probe_ray_forward_left, 14, 1 << 13)) {
            probe_forward_left = true;
        }
        probe_forward_right = false;
        if (Physics.Raycast(transform.position, probe_ray_forward_right, 14, 1 << 13)) {
            probe_forward_right = true;
        }
        probe_right = false;
        if (Physics.Raycast(transform.position, probe_ray_right, 10, 1 << 13)) {
            probe_right = true;
        }
        probe_left = false;
        if (Physics.Raycast(transform.position, probe_ray_left, 10, 1 << 13)) {
            probe_left = true;
        }
    }

    private void UpdateTarget() {
        // The easing rate per frame is 0.02 + Speeeed_Celowania/80. At an aim speed of 1.6 that
        // gives 4%.
        TheTarget = Vector3.Lerp(TheTarget, los_poz, 0.02f + (Speeeed_Celowania/80)); 
        //przy jedzeniu nie losuj celu i nie zatrzymaj sie na tym - dalej zjedz
        if (SM.getCurrentState().state_id == aiStateID.plynie_do_jedzenia ||
            SM.getCurrentState().state_id == aiStateID.ucieka) return;
        // Within 4 units of the target, a new goal is drawn and TheTarget snaps to it. The food
        // and flee states skip this so that they keep their goal.
        if (Vector3.Distance(transform.position, TheTarget) < 4) {
            TargetLosuj();
            TheTarget = los_poz;
        }
    }
    private void TargetLosuj() {
        los_poz.x = Random.Range(-30f, 30f);
        los_poz.y = Random.Range(7f, 40f);
        los_poz.z = Random.Range(10f, 60f);
        // When mood_speed_modifier is at most 0.5, y is restricted to 7–10.
        if (SaveGame.instance.mood_speed_modifier <= 0.5f) {
            los_poz.y = Random.Range(7f, 10f);
        }
        next_los_time = 0.5f;
    }
    private void TargetChowajSie() { //szukaj kryjowki
        los_poz.x = -30;
        los_poz.y = 5;
        los_poz.z = 5;
        next_los_time = Random.Range(10f, 30f);
    }

    //symulacja zjedzenia....
    private void ZjedzJedzenie(GameObject jedzenie) {
        AkcjeUzytkownika.instance.ZjedzJedzenie(jedzenie);
        SaveGame.StatusGlodu = 0;
        SaveGame.instance.getFishMood();
        Jedzenie pokarm = (Jedzenie) jedzenie.GetComponent(typeof(Jedzenie));
        FishTextureChanger colorerRybka = (FishTextureChanger) gameObject.GetComponentInChildren(typeof(FishTextureChanger));
        colorerRybka.smoothTextureChange(pokarm.Kolor);
    }

    void OnDrawGizmos() {
        UpdateWasy();
        Gizmos.DrawSphere(TheTarget, 1);
    }
}
