/// <summary>
/// The growing states of a plot, as FarmlandState numbers them.
/// </summary>
public enum PlantStatus
{
    Growthing = FarmlandState.HEALTHY_WORKING,
    Unlock = FarmlandState.WEAK_WORKING
}
