namespace RENNELIX.Download
{
	/// <summary>
	/// Marks a download component that reports loaded data differences.
	/// </summary>
	public interface IDownloadDifference
	{
	}
}
