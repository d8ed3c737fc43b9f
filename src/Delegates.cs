using System;

/// <summary>
/// Events the screens raise and listen to. Plain static fields: listeners add and remove
/// themselves.
/// </summary>
public static class Delegates
{
	// The menu title's localization key.
	public static Action<string> OnMenuTitleChanged;

	// Shows (true) or hides the loading overlay: its title key and message, then a fraction, a flag
	// and a time in seconds for the overlay.
	public static Action<bool, string, string, float, bool, float> OnSomethingLoading;

	public static Action OnAdWillDisplay;

	public static Action<PurchaseState> OnPurchaseFinished;

	public static Action OnFreeProductsRefreshed;

	// True when the smooth-follow camera is the active one.
	public static Action<bool> OnCameraChanged;
}
