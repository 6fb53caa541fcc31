// Stand-in for the phone's banner ad service. No ad server is reached: Load takes a blank banner
// and reports it loaded at once to whoever listens; Show and Hide only keep whether it shows.
using System;

public static class BannerAd
{
    public static bool showing;
    public static Action loaded;

    public static void Load() { if (loaded != null) loaded(); }
    public static void Show() { showing = true; }
    public static void Hide() { showing = false; }
}
