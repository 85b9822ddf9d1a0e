/// <summary>
/// Holds static game-wide state: the current level, player and texture choices, win, fail, pause
/// and home flags, and per-level tables of time limits and objective text.
/// </summary>
public class GameConstants
{   public static int currentLevelNumber = 1;

    /// <summary>
    /// These are static fields, so their values belong to no scene object and persist across scene
    /// loads.
    /// </summary>
    public static int currentPlayerNumber = 1;
    public static int currentTextureNumber = 1;
    public static int adid;
    /// <summary>
    /// The four flags are all false until something sets them.
    /// </summary>
    public static bool Iswin,Isfail,IsPause,IsHome;

    /// <summary>
    /// Time limits per level, in the same order as ObjectiveStrings. Both arrays hold 14 entries,
    /// so adding a level means adding an entry to each.
    /// </summary>
    public static float[] timeLevelVise = { 80, 80, 100,120, 100, 360, 170, 180, 140, 150, 160, 160, 180,200};
    public static string[] ObjectiveStrings = { "Get Familiar with Controls, Pick Passengers and drop them on time..",
                                                "Park the Coach Bus with Safety.. ",
                                                "Hurry Up...Pick Passengers and drop them on time..",
                                                "Pick Passengers and drop them on Destination with in Time...",
                                                "Show Your Expertise and Park the Coach Bus with Safety.. ",
                                                "Hurry up...Pick Passengers and drop them on time..",
                                                "Hurry up...Pick Passengers and drop them on time.. ",
                                                "Show your Expertise and Park the Coach Bus with Safety.. ",
                                                "Pick Passengers and drop them on Destination with in Time...",
                                                "Hurry up...Pick Passengers and drop them on time..",
                                                "Pick Passengers and drop them on time.. ",
                                                "Show Your Expertise and Park the Coach Bus with Safety.. ",
                                                "Time is Short....Pick Passengers and drop them on time.. ",
                                                "Time is Short....Pick Passengers and drop them on time.." };

    

    
}
