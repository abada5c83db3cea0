/*
 * Drives a fish's mood as a finite state machine. The constructor builds eleven aiState objects,
 * wires each one to its successors by transitionEvent, and starts in Plywanie with a 5 second
 * stay. Callers push events through processEvent. update advances the current state and raises
 * timer_w_stanie itself once the state's timer_w_tym_stanie exceeds the stay drawn at the last
 * transition. A transition is taken only when the current state's blokada_timer has run down to
 * zero or below; events that arrive during that lock are dropped, not queued.
 */
using UnityEngine;


/// <summary>
/// Holds one shared instance of every state, so other code can compare getCurrentState() against a
/// specific public field.
/// </summary>
public class StateMachine : MonoBehaviour
{      
    public aiState Plywanie;
    public aiState RozgladanieSie;
    public aiState PlywanieDoJedzenia;
    public aiState PatrzyNaJedznie;
    public aiState ZjadaPokarm;
    public aiState PlynieDoPalca;
    public aiState PatrzyNaPalec;
	public aiState Zdenerowana;
    public aiState BezpieczneMiejsce;
	public aiState Ucieka;
	public aiState Ukryta;

    /// <summary>
    /// The only pointer into the graph; every transition reassigns it.
    /// </summary>
    aiState current_state;
    /// <summary>
    /// Seconds the current state may last before update raises timer_w_stanie; it is redrawn on
    /// every transition.
    /// </summary>
    float next_timer_w_tym_stanie;
	
	/// <summary>
	/// States are shared objects, so the elapsed and lock timers that processEvent resets live on
	/// the state itself, not on the transition.
	/// </summary>
	public StateMachine () 
	{
        Plywanie = new aiState("Plywanie", aiStateID.plywa_normalnie);
        RozgladanieSie = new aiState("Rozgladanie", aiStateID.rozglada_sie);
        PlywanieDoJedzenia = new aiState("Plywanie do Jedzenia",aiStateID.plynie_do_jedzenia);
        PatrzyNaJedznie = new aiState("Patrzy na Jedzenie",aiStateID.patrzy_na_jedzenie);
        ZjadaPokarm = new aiState("Zjada Jedzenie",aiStateID.zjada_pokarm);
        PlynieDoPalca = new aiState("Plynie do palca",aiStateID.plynie_do_palca);
        PatrzyNaPalec = new aiState("Patrzy na palec", aiStateID.patrzy_na_palec);
		Zdenerowana = new aiState("Zdenerwowana", aiStateID.zdenerwowana);
        BezpieczneMiejsce = new aiState("Bezpieczne miejsce", aiStateID.bezpieczne_miejsce);
		Ucieka = new aiState("Ucieka", aiStateID.ucieka);
		Ukryta = new aiState("Ukryta", aiStateID.ukryta);

        // Only Plywanie and RozgladanieSie react to pukanie_w_szybke; those two plus Zdenerowana
        // react to natarczywe_pukanie.
        Plywanie.addTransition(transitionEvent.wpadlo_jedzenie, PlywanieDoJedzenia,4.0f,0.5f,1.0f);
        Plywanie.addTransition(transitionEvent.timer_w_stanie, RozgladanieSie,4.0f,0.5f,1.0f);
        Plywanie.addTransition(transitionEvent.palec_dotyka, PlynieDoPalca,4.0f,0.5f,1.0f);
        Plywanie.addTransition(transitionEvent.nowy_przedmiot, BezpieczneMiejsce,4.0f,3.0f,3.0f);
		Plywanie.addTransition(transitionEvent.natarczywe_pukanie, Ucieka,4.0f,3.0f,3.0f);
		Plywanie.addTransition(transitionEvent.pukanie_w_szybke, Zdenerowana, 0.8f, 1.0f, 2.0f);


        RozgladanieSie.addTransition(transitionEvent.timer_w_stanie, Plywanie, 4.0f,1.5f,5.0f);
        RozgladanieSie.addTransition(transitionEvent.nowy_cel, Plywanie, 4.0f,1.5f,5.0f);
        RozgladanieSie.addTransition(transitionEvent.wpadlo_jedzenie, PlywanieDoJedzenia,4.0f,0.5f,1.0f);
        RozgladanieSie.addTransition(transitionEvent.palec_dotyka, PlynieDoPalca,4.0f,0.5f,1.0f);
        RozgladanieSie.addTransition(transitionEvent.nowy_przedmiot, BezpieczneMiejsce,4.0f,3.0f,3.0f);
		RozgladanieSie.addTransition(transitionEvent.natarczywe_pukanie, Ucieka,4.0f,3.0f,3.0f);
		RozgladanieSie.addTransition(transitionEvent.pukanie_w_szybke, Zdenerowana, 0.8f, 1.0f, 2.0f);

        // The food states have no timer_w_stanie transition, so the fish stays in them until a
        // food event or nowy_przedmiot arrives, however long update runs.
        PlywanieDoJedzenia.addTransition(transitionEvent.brak_jedzenia, RozgladanieSie,4.0f,0.5f,1.0f);
        PlywanieDoJedzenia.addTransition(transitionEvent.jedzenie_w_zasiegu, PatrzyNaJedznie,4.0f,0.5f,1.0f);
        PlywanieDoJedzenia.addTransition(transitionEvent.nowy_przedmiot, BezpieczneMiejsce,4.0f,3.0f,3.0f);

        PatrzyNaJedznie.addTransition(transitionEvent.rozmyslila_sie_od_jedzenia, PlywanieDoJedzenia,4.0f,0.5f,1.0f);
        PatrzyNaJedznie.addTransition(transitionEvent.brak_jedzenia, Plywanie,4.0f,0.5f,1.0f);
        PatrzyNaJedznie.addTransition(transitionEvent.zjada, ZjadaPokarm,4.0f,0.5f,1.0f);
        PatrzyNaJedznie.addTransition(transitionEvent.nowy_przedmiot, BezpieczneMiejsce,4.0f,3.0f,3.0f);

        ZjadaPokarm.addTransition(transitionEvent.zjedzony, Plywanie,4.0f,0.5f,1.0f);
        ZjadaPokarm.addTransition(transitionEvent.brak_jedzenia, Plywanie,4.0f,0.5f,1.0f);
        ZjadaPokarm.addTransition(transitionEvent.nowy_przedmiot, BezpieczneMiejsce,4.0f,3.0f,3.0f);

        // Both finger states fall back to RozgladanieSie on the timer, so a finger is not followed
        // indefinitely; wpadlo_jedzenie still pulls the fish away to food.
        PlynieDoPalca.addTransition(transitionEvent.wpadlo_jedzenie, PlywanieDoJedzenia,4.0f,0.5f,1.0f);
        PlynieDoPalca.addTransition(transitionEvent.palec_koniec, RozgladanieSie,4.0f,0.5f,1.0f);
        PlynieDoPalca.addTransition(transitionEvent.palec_blisko, PatrzyNaPalec,4.0f,0.5f,1.0f);
        PlynieDoPalca.addTransition(transitionEvent.nowy_przedmiot, BezpieczneMiejsce,4.0f,3.0f,3.0f);
        PlynieDoPalca.addTransition(transitionEvent.timer_w_stanie, RozgladanieSie,4.0f,0.5f,1.0f);

        PatrzyNaPalec.addTransition(transitionEvent.wpadlo_jedzenie, PlywanieDoJedzenia,4.0f,0.5f,1.0f);
        PatrzyNaPalec.addTransition(transitionEvent.palec_koniec, RozgladanieSie,4.0f,0.5f,1.0f);
        PatrzyNaPalec.addTransition(transitionEvent.palec_daleko, PlynieDoPalca,4.0f,0.5f,1.0f);
        PatrzyNaPalec.addTransition(transitionEvent.nowy_przedmiot, BezpieczneMiejsce,4.0f,3.0f,3.0f);
        PatrzyNaPalec.addTransition(transitionEvent.timer_w_stanie, RozgladanieSie,4.0f,0.5f,1.0f);
        
        // BezpieczneMiejsce, Ukryta and Zdenerowana leave only by timer (Zdenerowana also on
        // natarczywe_pukanie), ignoring food and finger events meanwhile.
        BezpieczneMiejsce.addTransition(transitionEvent.timer_w_stanie, Plywanie,4.0f,2.5f,5.0f);

		// Ucieka has two exits: hiding via ukryla_sie, or the timer back to Plywanie.
		Ucieka.addTransition(transitionEvent.ukryla_sie, Ukryta,4.0f,2.5f,5.0f);
		Ucieka.addTransition(transitionEvent.timer_w_stanie, Plywanie,2.0f,1.5f,2.0f);
		
		Ukryta.addTransition(transitionEvent.timer_w_stanie, Plywanie,4.0f,2.5f,5.0f);
		
		Zdenerowana.addTransition(transitionEvent.timer_w_stanie, Plywanie,0.3f,0.5f,1.0f);
		Zdenerowana.addTransition(transitionEvent.natarczywe_pukanie, Ucieka,4.0f,3.0f,3.0f);

        // Start state; its first 5 s stay is fixed rather than drawn.
        current_state = Plywanie;
        next_timer_w_tym_stanie = 5.0f; 
	}
	
    /// <summary>
    /// Scans the current state's transitions in list order and takes the first whose event matches,
    /// provided the state's blokada_timer is not positive. On a match the next stay is drawn from
    /// half to the full timer_stanu (2 to 4 s for 4.0). The target's timer_w_tym_stanie is then
    /// zeroed and its blokada_timer drawn between the transition's min and max, so the new state is
    /// locked against further events for that long.
    /// </summary>
    public void processEvent (transitionEvent new_event)
	{
        for (int i = 0; i != current_state.transitions.Count; i++)
        {
            aiTransition tran = (aiTransition) current_state.transitions[i];
            // The lock test does not depend on i: while locked nothing matches and the event is
            // lost.
            if (tran.event_przejscia == new_event && current_state.blokada_timer <= 0)
            {
                next_timer_w_tym_stanie = Random.Range(tran.timer_stanu * 0.5f, tran.timer_stanu);
                current_state = tran.state_docelowy;
                // States are revisited, so time left over from an earlier visit must be cleared
                // before update compares it with the new stay.
                current_state.timer_w_tym_stanie = 0;
                current_state.blokada_timer = Random.Range(tran.blokada_timer_min, tran.blokada_timer_max);
                break;
            }
        }
	}
	
    /// <summary>
    /// Logs when no state is set, but still returns null.
    /// </summary>
    public aiState getCurrentState ()
	{
        if (current_state == null)
        {
            Debug.LogError("current state nie istnije");
        }
        return current_state;
	}
	
    /// <summary>
    /// Call once per tick. current_state.update() runs first, then the elapsed time is compared. If
    /// the state is still locked, the raised timer_w_stanie is dropped and raised again on the next
    /// tick.
    /// </summary>
    public void update ()
	{
        current_state.update();

        if (getCurrentState().timer_w_tym_stanie > next_timer_w_tym_stanie)
        {
            processEvent(transitionEvent.timer_w_stanie);
        }
	}
}
