// Stand-in for the Google Play OBB Downloader plug-in: plain, written from its callers. Not the plug-in.
using System.IO;

public static class GooglePlayDownloader
{
	public static string GetMainOBBPath(string expansionFilePath) { return FindObb(expansionFilePath, "main.*.obb"); }

	public static string GetPatchOBBPath(string expansionFilePath) { return FindObb(expansionFilePath, "patch.*.obb"); }

	// The first matching .obb file in the folder, or null.
	private static string FindObb(string folder, string pattern)
	{
		if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return null;
		string[] files = Directory.GetFiles(folder, pattern);
		System.Array.Sort(files, System.StringComparer.Ordinal);
		return files.Length > 0 ? files[0] : null;
	}
}
