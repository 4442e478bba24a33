using UnityEngine;

/// <summary>
/// The build type of this program, made once for the platform it runs on: the Pro build types
/// only when the program is built with PRO defined (README); Web and Chrome have a Free one only.
/// </summary>
public static class GAME
{
	public static class LayerCenter
	{
		public const int Default = 0;
		public const int Ignoreraycast = 2;
	}

	private static IBuildType buildType;

	public static IBuildType GetBuildType()
	{
		if (buildType == null) buildType = MakeBuildType();
		return buildType;
	}

	private static IBuildType MakeBuildType()
	{
		switch (Application.platform)
		{
#if PRO
		case RuntimePlatform.Android: return new AndroidProBuildType();
		case RuntimePlatform.IPhonePlayer: return new iOSProBuildType();
#else
		case RuntimePlatform.Android: return new AndroidFreeBuildType();
		case RuntimePlatform.IPhonePlayer: return new iOSFreeBuildType();
#endif
		case RuntimePlatform.NaCl: return new ChromeFreeBuildType();
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.WindowsWebPlayer: return new WebFreeBuildType();
		default:
#if PRO
			return new WindowsProBuildType();
#else
			return new WindowsFreeBuildType();
#endif
		}
	}
}
