/// <summary>
/// Lists the three results a retrieval of cloud data can report.
/// </summary>
public enum CloudDataRetrievedStatus {
	Success,
	Fail,
	CloudDataNewerThanLocalGameSaveVersion
}
