// Stand-in for the phone's native dialogs: keeps what is showing so a run can read it, and prints
// it. The player's tap on an alert button is given by PressAlertButton, which hands the button's
// text to whoever listens, as the phone sends it back.
using System;

public static class EtceteraAndroid
{
    /// <summary>The progress dialog's title and message while it shows, else null.</summary>
    public static string progressDialog;
    /// <summary>The alert's title and buttons while it shows, else null.</summary>
    public static string alert;
    public static Action<string> alertButtonClicked;

    public static void showProgressDialog(string title, string message)
    {
        progressDialog = title + " " + message;
        Console.WriteLine("Progress dialog: " + progressDialog);
    }

    public static void hideProgressDialog() { progressDialog = null; }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        alert = title + " [" + positiveButton + "] [" + negativeButton + "]";
        Console.WriteLine("Alert: " + alert);
    }

    public static void PressAlertButton(string text)
    {
        alert = null;
        if (alertButtonClicked != null) alertButtonClicked(text);
    }
}
