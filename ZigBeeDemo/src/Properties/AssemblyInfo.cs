using System.Reflection;
using System.Runtime.InteropServices;

// The title and company are read by GlobalParameters.AssemblyTitle and by ucUpdater, which hands them to
// LiveUpdater; the version is the one LiveUpdater compares with the update's.
[assembly: AssemblyTitle("Telveria Land Wireless")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("Telveria")]
[assembly: AssemblyProduct("Telveria Land Wireless")]
[assembly: AssemblyCopyright("Copyright © Telveria")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// The tests drive the device protocol's internal members (tests/ZigBeeDemo.Tests).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ZigBeeDemo.Tests")]
