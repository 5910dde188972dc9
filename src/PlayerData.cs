/// <summary>
/// Snapshot of saved gold and diamond counts built by PlayerInfoManager.
/// </summary>
public class PlayerData 
{
    public int Gold { get; set; }

    public int Diamond { get; set; }


}
