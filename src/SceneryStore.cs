/// <summary>
/// Supplies a fixed list of three sceneries in rotation order: SpringFestival, Forest, then Sea,
/// built once per store.
/// </summary>
public class SceneryStore {

	public SceneryStore() {
		LoadAvailableSceneries ();
	}

	void LoadAvailableSceneries() {
		_availableSceneries = new ZalveNix.Scenery[] {
			ZalveNix.Scenery.SpringFestival,
			ZalveNix.Scenery.Forest,
			ZalveNix.Scenery.Sea
		};
	}

	public ZalveNix.Scenery[] availableSceneries {
		get { return _availableSceneries; }
	}

	ZalveNix.Scenery[] _availableSceneries;
}
