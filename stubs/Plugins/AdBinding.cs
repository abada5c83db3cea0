/*
 * Stand-in for the phone plugin of the ad banner: prints one line saying what the phone would do.
 */
using System;

public class AdBinding {
	public static void destroyAdBanner() {
		Console.WriteLine("[phone] ad banner removed");
	}
}
