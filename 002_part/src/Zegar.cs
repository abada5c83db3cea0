/*
 * Writes the current local hour and minute as four digits into Cyferka components every frame; K
 * is not touched here.
 */
using UnityEngine;
using System;

public class Zegar : MonoBehaviour 
{
	public Cyferka H1;
	public Cyferka H2;
	public Cyferka M1;
	public Cyferka M2;
	public Cyferka K;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	void StartWpadania()
	{
		animation.Play();
	}
	// Update is called once per frame
	void Update () 
	{
		DateTime now = DateTime.Now ;
		int hour = now.Hour;
		int minute = now.Minute;
		// With ClockType 0, hours 13 to 23 drop by twelve while 0 and 12 stay, so 15:47 gives
		// digits 0, 3, 4, 7.
		if(SaveGame.ClockType == 0 && hour > 12)
		{
			hour = hour - 12;
		}
		if( hour >= 10 )
			H1.cyferka = (hour - hour % 10) / 10;
		else
			H1.cyferka = 0;

		H2.cyferka = hour % 10;
		
		if( minute >= 10 )
			M1.cyferka = (minute - minute % 10) / 10;
		else
			M1.cyferka = 0;
			
		M2.cyferka = minute % 10;
	}
}
