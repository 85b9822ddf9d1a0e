public class GameConstants
{   public static int currentLevelNumber = 1;

    public static int currentPlayerNumber = 1;
    public static int currentTextureNumber = 1;
    public static int adid;
    public static bool Iswin,Isfail,IsPause,IsHome;

    public static float[] timeLevelVise = { (float)80, (float)80, (float)100,(float)120, (float)100, (float)360, (float)170, (float)180, (float)140, (float)150, (float)160, (float)160, (float)180,(float)200};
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
