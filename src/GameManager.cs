/// <summary>
/// A singleton created on first access to Instance that holds two integers, ad and adid, both
/// starting at zero. The private constructor stops other code from creating instances directly.
/// </summary>
public class GameManager
{
    static GameManager instance;

    GameManager()
    {

    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }




    public int ad = new int();
    public int adid = new int();
}
