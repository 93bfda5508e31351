/// <summary>
/// Android constants: the package name and the feedback email's subject and version.
/// </summary>
public static class AdNetworkID_Android {
	public const string PACKAGE_NAME = "com.example.sniper";
	public const string EMAIL_SUBJECT = "Feedback";
	public const string EMAIL_VERSION = "1.0";
}
