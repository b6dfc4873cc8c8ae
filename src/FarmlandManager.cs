/*
 * Holds the client copy of farmland plots built from server messages and announces each change on
 * the context dispatcher. The message handler passes in either a whole list or a single plot. Both
 * paths go through DoUpdateFarmland, which swaps in a fresh Farmland keyed by its definition id.
 * The class also builds resource paths for plant images and icons, and caches loaded sprites by
 * name.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;


public class FarmlandManager
{
	[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher contextDispatcher{ get; set; }

	[Inject]
	public GameDefManager defManager{ get; set; }

	[Inject]
	public PlayerManager playerManager{ get; set; }

	private List<Farmland> _farmlands = new List<Farmland> ();
	private Dictionary<string,Sprite> plantSprite = new Dictionary<string, Sprite> ();

	public void UpdateListFromMessage(List<PsFarmland> sourceItems)
	{
        // Counts plots whose state is neither NONE nor LOCKED; the count is not read afterwards.
        var unlockedCount = 0;
        foreach (var source in sourceItems) {
            if (source.stateCode != (int)FarmlandState.NONE && source.stateCode != (int)FarmlandState.LOCKED) {
                unlockedCount++;
            }
			UpdateItemFromMessage (source);
		}

		if (!playerManager.GetStealState ()) {
			contextDispatcher.Dispatch (FarmEventType.SystemGetGfuncInfo);
		}

		// Every stored plot is announced again here, including plots absent from this message, so
		// a plot that was in the list gets two FarmlandInfoUpdated events.
		foreach (var item in getFarmlandList()) {
			contextDispatcher.Dispatch (FarmEventType.FarmlandInfoUpdated,item);
		}

		contextDispatcher.Dispatch (FarmEventType.HallUpdateLoadingProgress,TinyFarmLoadProgress.ProgressEnum.GetFarmlandListComplete);
	}

	public void UpdateItemFromMessage(PsFarmland source)
	{
		Farmland farmland = DoUpdateFarmland (source);
		if (farmland == null) {
			return;
		}
		contextDispatcher.Dispatch (FarmEventType.FarmlandInfoUpdated, farmland);
	}

	/// <summary>
	/// Each update puts a new entry in place of the plot's old one, so a plot view still holds the old
	/// state to compare with; an unknown definition id adds a new entry.
	/// </summary>
	private Farmland DoUpdateFarmland(PsFarmland source)
	{
		var farmland = new Farmland ();
		// When the id is new, Remove is passed null and removes nothing. The new entry always
		// lands at the end, so updating id 5 in [3,5,7] gives [3,7,5].
		_farmlands.Remove (GetByDefId (source.farmlandDefId));
		_farmlands.Add (farmland);

		farmland.id = source.farmlandDefId;
		farmland.stateCode = source.stateCode;
		farmland.cost = source.plantPriceCoin;
		farmland.remainingTimeCost = source.countDown;
		farmland.remainingStateTime = source.stateCountDown;
		farmland.totalTimeCost = source.workDuration;
		farmland.unlockRequirement = source.unlockPriceCoin;
		farmland.plantImagePath = GetPlantSprite(farmland.id);
		return farmland;
	}

	public Farmland GetByDefId(int defId)
	{
		foreach (var farmland in _farmlands) {
			if (farmland.id == defId) {
				return farmland;
			}
		}
		return null;
	}

	public List<Farmland> getFarmlandList()
	{
		return _farmlands;
	}

	public Sprite GetSprite (string defname,string path)
	{
		// Only the first path given for a name is loaded; later calls with the same name return
		// the cached sprite whatever path they pass.
		if (!plantSprite.ContainsKey (defname)) {
			plantSprite.Add (defname, (Resources.Load (path, typeof(Sprite)) as Sprite));
		}
		return plantSprite [defname];
	}

	public string  GetPlantSprite(int defid)
	{
		string path = "TinyFarm/Sprite/";
		string imageName = defManager.GetPropDefById (defid).imageResId;
		return string.Format ("{0}{1}", path, imageName);
	}

	public string GetIconSprite (string id)
	{
		return string.Format ("{0}{1}", "Icon/",id);
	}
}
