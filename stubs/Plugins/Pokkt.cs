// Stand-in for the device's video ad plug-in (the Java class com.pelrera.PelreRaMovies.PokktManagerHandler
// that PokketDemo reaches through AndroidJavaClass). No video network here: a video is available while the
// network is reachable and none is with it unreachable (GAME_OFFLINE=1); watching one "plays" at once and
// reports the coins it earned to the game by message, as the Java side does through
// UnityPlayer.UnitySendMessage. Its other calls are accepted and do nothing.
using System.Runtime.CompilerServices;
using UnityEngine;

public class PokktManagerHandler
{
    /// <summary>Coins the offer wall credits for one watched video.</summary>
    public const int CoinsPerVideo = 10;
    static readonly PokktManagerHandler handler = new PokktManagerHandler();

#pragma warning disable CA2255 // the Java side is there from the start, as the device's plug-in is
    [ModuleInitializer]
    internal static void Register() { AndroidJavaClass.Register("com.pelrera.PelreRaMovies.PokktManagerHandler", typeof(PokktManagerHandler)); }
#pragma warning restore CA2255

    public static object instance() { return handler; }
    public bool isVideoAvailablePokkt() { return Application.internetReachability != NetworkReachability.NotReachable; }
    public void getVideo()
    {
        if (!isVideoAvailablePokkt()) return;
        System.Console.WriteLine("[Video ads] video played");
        UnitySendMessage.To("VideoOfferwallProvider", "coinsResponseListener", CoinsPerVideo.ToString());
    }
    public void getVideoNonIncent() { }
    public void getVideoWithoutIntent() { }
    public void getfreecoinsFromPokkt() { }
    public void getPendingCoinsFromPokkt() { }
    public void setSkipVideoorNot(bool skip) { }
    public void setSex(string v) { }
    public void setTheAge(string v) { }
    public void setTheBirthday(string v) { }
    public void setTheContent_type(string v) { }
    public void setTheEducation_Information(string v) { }
    public void setTheEmployment_Status(string v) { }
    public void setTheFacebook_ID(string v) { }
    public void setTheLocation(string v) { }
    public void setTheMarital_Status(string v) { }
    public void setTheName(string v) { }
    public void setTheNationality(string v) { }
    public void setTheTwitter_Handle(string v) { }
}
