/*
 * Stand-in for the phone plugin that shows the system's dialogs, web pages and mail composer:
 * each call prints one line saying what the phone would show.
 */
using System;

public class EtceteraBinding {
	public static void askForReview(int launchesUntilPrompt, int hoursUntilPrompt, string title, string message, string reviewUrl) {
		Console.WriteLine("[phone] review request \"" + title + "\": " + message + " (" + reviewUrl + ")");
	}
	public static void showWebPage(string url) {
		Console.WriteLine("[phone] web page " + url);
	}
	public static void showMailComposer(string toAddress, string subject, string body, bool isHTML) {
		Console.WriteLine("[phone] mail composer to \"" + toAddress + "\" subject \"" + subject + "\" body \"" + body.Replace("\n", "\\n") + "\"");
	}
	public static void showBezelActivityViewWithLabel(string label) {
		Console.WriteLine("[phone] wait view \"" + label + "\"");
	}
	public static void hideActivityView() {
		Console.WriteLine("[phone] wait view hidden");
	}
	/// <summary>
	/// The phone has a mail account.
	/// </summary>
	public static bool isEmailAvailable() {
		return true;
	}
	public static void showAlertWithTitleMessageAndButtons(string title, string message, string cancelButton, string otherButton) {
		Console.WriteLine("[phone] alert \"" + title + "\": " + message + " [" + cancelButton + "] [" + otherButton + "]");
	}
}
