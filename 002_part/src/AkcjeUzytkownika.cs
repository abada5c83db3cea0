/*
 * Tracks mouse clicks and the food and hiding-place objects, and exposes them through one static
 * instance that FishAI queries. Each frame, Update counts mouse presses while the menu is closed,
 * and each press restarts a 0.25 s window. A count of one sets Pogon, and more than four sets
 * Uciekaj. Both clear when the window runs out. Food objects are added, looked up by distance and
 * removed with a Destroy. Hiding places are added, removed and picked at random. Setting
 * NowyPrzedmiot arms NowyPrzemiotTimer for 2 s on the next Update, and every FishAI then counts
 * that timer down.
 */
using UnityEngine;
using System.Collections;

public class AkcjeUzytkownika : MonoBehaviour {
    public static AkcjeUzytkownika instance;

    private ArrayList miejsca_do_chowania;
    private ArrayList miejsca_atrakcyjne;
    private ArrayList miejsca_jedzenia;
    private int puk_licznik;
    private float puk_timer;
    public bool Uciekaj;
    private bool Pogon;
    public bool NowyPrzedmiot;
    public float NowyPrzemiotTimer;

    void Awake() {
        miejsca_do_chowania = new ArrayList();
        miejsca_atrakcyjne = new ArrayList();
        miejsca_jedzenia = new ArrayList();
        // A second copy only logs the clash and then overwrites the static reference, so the last
        // one awoken is the one used.
        if (instance != null) {
            Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
        }
        instance = this;
        NowyPrzemiotTimer = 0;
    }

	// Update is called once per frame
	void Update () {
        if (puk_timer > 0) {
            puk_timer -= Time.deltaTime;
            // When the timer expires it ends a click burst: the count and both flags clear
            // together. Five quick clicks keep Uciekaj only until 0.25 s pass with no further
            // click.
            if (puk_timer <= 0) {
                puk_licznik = 0;
                Uciekaj = false;
                Pogon = false;
            }
        }
        if ( !GameMenu.instance.MenuMode &&
             Input.GetMouseButtonDown(0)) {
            puk_licznik += 1;
            puk_timer = 0.25f;
        }
        // Pogon stays true as the count climbs past 1, because only timer expiry clears it.
        if (puk_licznik == 1) {
            Pogon = true;
        }
        if (puk_licznik > 4) {
            Uciekaj = true;
        }
        if (NowyPrzedmiot) {
            NowyPrzedmiot = false;
            NowyPrzemiotTimer = 2.0f;
        }
	}

    public GameObject getNearestJedzenie(Vector3 my_pos) {
        if (miejsca_jedzenia.Count <= 0) return null;
        Jedzenie nearst = null;
        float nearst_distance = 100000.0f;
        for (int i = 0; i != miejsca_jedzenia.Count; i++) {
            Jedzenie j = (Jedzenie) ((GameObject) miejsca_jedzenia[i]).GetComponent(typeof(Jedzenie));
            float the_distance = Vector3.Distance(my_pos, j.transform.position);
            if (the_distance < nearst_distance) {
                nearst = j;
                nearst_distance = the_distance;
            }
        }
        // The nearest food is returned only if the fish is within that food's own distance field.
        // For example, nearest food at 8 units with distance 5 gives null, so that fish ignores
        // all food.
        if (nearst != null && 
            nearst_distance <= nearst.distance) {
            return nearst.gameObject;
        } else {
            return null;
        }
    }
    public void AddJedzenie(GameObject item) {
        miejsca_jedzenia.Add(item);
    }

    public void ZjedzJedzenie(GameObject jedzenie) {
        for (int i = 0; i != miejsca_jedzenia.Count; i++) {
            GameObject j = (GameObject) miejsca_jedzenia[i];
            if (j == jedzenie) {
                miejsca_jedzenia.RemoveAt(i);
                Destroy(j);
                return;
            }
        }
    }

    public bool isUciekaj() {
        return Uciekaj;
    }

    public bool isPogon() {
        return Pogon;
    }
    public void AddKryjowke(GameObject obj) {
        miejsca_do_chowania.Add(obj);
    }
    public void RemoveKryjowke(GameObject obj) {
        for (int i = 0; i != miejsca_do_chowania.Count; i++) {
            if ((GameObject)miejsca_do_chowania[i] == obj) {
                miejsca_do_chowania.RemoveAt(i);
                return;
            }
        }
    }
    /// <summary>
    /// The int overload of Random.Range excludes the upper bound, so the index always falls within
    /// the list.
    /// </summary>
    public GameObject getRandomHidePlace() {
        if (miejsca_do_chowania.Count > 0) {
            return (GameObject) miejsca_do_chowania[Random.Range(0, miejsca_do_chowania.Count)];
        } else {
            print("NIE MA GDZIE SIE UKRYC!!");
            return null;
        }
    }

    
}
