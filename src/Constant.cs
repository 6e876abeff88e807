/// <summary>
/// Collects the game's tunable numbers, ad and store identifiers, message text, the tutorial
/// placement table and the win exclamations in one class. The int and string values are const, so
/// they are copied into the code that uses them when it is compiled, and changing one needs that
/// code rebuilt. TUTORIAL and WIN_MESSAGE are plain static fields, so their arrays can be replaced
/// or edited at runtime.
/// </summary>
public class Constant
{
    public const int APP_BUILD_NUMBER = 1;
    
    // For Hint Animation
    public const int STEP_IN_HINTS=4;
    
    // For Radom Dialog
    public const int SHOW_RATE_DIALOG_AFTER_PALYED=10;
    
    // For Hints
    public const int INITIAL_HINTS = 10;
    /// <summary>
    /// AD_SUCCESS_MESSAGE writes its hint count as literal text, so that text does not follow
    /// changes to this value.
    /// </summary>
    public const int AFTER_AD_VIEW_REWARD_HINTS=2;
    
    // For Unlock Next Stage
    public const int UNLOCK_STAGE_AFTER_COMPLETE=1;

    // For Ads Intersterial per game played
    public const int AD_AFTER_NUMBER_OF_GAME = 3;
    
    public const string APP_ID ="YOUR_ADMOB_APP_ID";
    public const string BANNER_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
    public const string INTERSTITIAL_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public const string REWARD_AD_UNIT_ID = "YOUR_REWARD_AD_UNIT_ID";
    public const string PLAY_APP_LINK = "market://details?id=com.mivozo.oneline";
    public const string ITUNE_APP_LINK = "market://details?id=com.mivozo.oneline";
    public const string GAME_SHARE_MESSAGE = "Awesome Puzzle Game. Download it from here: https://play.google.com/store/apps/details?id=com.mivozo.oneline";
    public const string AD_SUCCESS_MESSAGE = "Congratulation ! You have received 3 Hints. Best of luck!";
    public const string NO_AD_MESSAGE="We're sorry, but there are no available video to show right now.Please try again later!";
    public const string GAME_LOCKED_MESSAGE = "This game is locked. To unlock this game please complete previous one.";
    /// <summary>
    /// This has the same wording as GAME_LOCKED_MESSAGE but is a separate constant, so editing one
    /// leaves the other unchanged.
    /// </summary>
    public const string LEVEL_LOCKED_MESSAGE = "This game is locked. To unlock this game please complete previous one.";
    public const string NO_HINTS_MESSAGE = "No hints available!";
    
    /// <summary>
    /// Level and game of each tutorial, in the order of the Tutorial_N prefabs.
    /// </summary>
    public static int[][,] TUTORIAL=
    {
        new int[,]
        {
            { 1, 1}
        },
        new int[,]
        {
            { 1, 3}
        },
        new int[,]
        {
            { 1, 8}
        }
    };
    
    /// <summary>
    /// The array has twelve entries, so a caller picking one by index must stay within 0 to 11.
    /// </summary>
    public static string[] WIN_MESSAGE= new string[] {
        "FASCINATING !",
        "INCREDIBLE !",
        "STUNNING !",
        "WONDERFUL !",
        "REMARKABLE !",
        "FANTASTIC !",
        "MARVELOUS !",
        "AWESOME !",
        "MIND-BLOWING !",
        "FABULOUS !",
        "EXTRAORDINARY !",
        "MAGNIFICENT !"
    };
    
}
