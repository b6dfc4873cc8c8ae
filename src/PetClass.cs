/// <summary>
/// Plain data holder for a pet's adoption flag, food stock and feeding counters.
/// </summary>
public class PetClass
{
    public bool havePet { get; set; }
    public int remainFoodCount { get; set; }
    public int maxFoodCount { get; set; }
    public int fedValue { get; set; }
    public int remainFedCount { get; set; }
}
