using System.Runtime.InteropServices;

/// <summary>
/// The phone's music-library COM class that implements IZuneLibInterface. Its native library,
/// ZuneLib.dll, is registered with ComBridge at the app's start under this class id.
/// </summary>
[ComImportAttribute()]
[GuidAttribute("00C1DA63-AAD9-4AC9-AB88-D8D3A3BA83E7")]
[ClassInterfaceAttribute(ClassInterfaceType.None)]
public class ZuneLib
{
}
