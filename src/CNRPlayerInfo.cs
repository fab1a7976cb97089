/// <summary>
/// The local player of the free run's online session: its Photon id and its team.
/// </summary>
public class CNRPlayerInfo {

	public string mId = string.Empty;
	public TeamType mTeam = TeamType.Nil;
}
