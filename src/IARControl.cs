/// <summary>
/// The AR-content calls that MainPlayController makes on a card target.
/// </summary>
public interface IARControl
{
	void LoadARContent();
	void UnloadARContent();
}
