using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Agent")]
[assembly: AssemblyDescription("Device agent of the school laptop")]
[assembly: AssemblyProduct("Agent")]
[assembly: ComVisible(false)]

// DeviceInfo.agentVersion reports this version to the server; it needs all four parts.
[assembly: AssemblyVersion("1.0.0.1")]
[assembly: AssemblyFileVersion("1.0.0.1")]
