/// <summary>
/// Cached player state that PlayerManager saves to PlayerPrefs as LitJson text. New players start
/// with music on and an empty pet model.
/// </summary>
public class Player
{
    public int id { get; set; }
    public string imageUrl { get; set; }
    public string nickname { get; set; }
    public int coin { get; set; }
    public int energy { get; set; }
    public int singleEnergyRemain { get; set; }
    public int globalEnergyRemain { get; set; }
    public int chestRemainCount { get; set; }
    public int carRemainCount { get; set; }
    public int GuideStep { get; set; }
    public bool stealState { get; set; }
    public bool musicState { get; set; } = true;
    public PetClass MyPetInfo = new PetClass();
}
