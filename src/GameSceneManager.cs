/// <summary>
/// Lazily created static holder for the car name picked on the selection screen.
/// </summary>
public class GameSceneManager
{

    private static GameSceneManager instance;

    public static GameSceneManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameSceneManager();
        }

        return instance;
    }

    public string SelectCar { get; set; }


}
