/*
 * Holds plain data for AI states and their outgoing transitions. Each aiState keeps a name, an ID,
 * a list of aiTransition entries and two timers, which update advances by Time.deltaTime.
 */
using UnityEngine;
using System.Collections;


public class aiTransition {
    public transitionEvent event_przejscia;
    public aiState state_docelowy;
    public float timer_stanu;
    public float blokada_timer_min;
    public float blokada_timer_max;
    
}

public class aiState {
    public string Nazwa;
    public aiStateID state_id;
    /// <summary>
    /// Holds aiTransition objects appended by addTransition, in the order they were added.
    /// </summary>
    public ArrayList transitions;
    public float blokada_timer;
    public float timer_w_tym_stanie;
    public aiState(string Nazwa, aiStateID ID) {
        transitions = new ArrayList();
        this.Nazwa = Nazwa;
        state_id = ID;	
    }

    //Dodaj wlasne przejscie do innego stanu
    public void addTransition(transitionEvent transition_event, aiState docelowy, float timer_stanu, float blokada_min, float blokada_max) {
        aiTransition transition = new aiTransition();
        transition.event_przejscia = transition_event;
        transition.state_docelowy = docelowy;
        transition.timer_stanu = timer_stanu;
        transition.blokada_timer_min = 0.1f;
        transition.blokada_timer_max = 0.2f;
        transitions.Add(transition);
    }

    //Update
    public void update() {
        // blokada_timer counts down only while positive and can end slightly below zero.
        // timer_w_tym_stanie only grows, because nothing here resets it.
        if (blokada_timer > 0) {
            blokada_timer -= Time.deltaTime;
        }
        timer_w_tym_stanie += Time.deltaTime;
        
    }
}
