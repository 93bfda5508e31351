/// <summary>
/// The iOS package name, the same as the Android one.
/// </summary>
public static class AdNetworkID_IOS {
	public const string PACKAGE_NAME = "com.example.sniper";
}
