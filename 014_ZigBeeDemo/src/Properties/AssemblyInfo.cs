using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

// The title and company are read by GlobalParameters.AssemblyTitle and by ucUpdater, which hands them to
// LiveUpdater; the version is the one LiveUpdater compares with the update's.
[assembly: AssemblyTitle("Telveria Land Wireless")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("Telveria")]
[assembly: AssemblyProduct("Telveria Land Wireless")]
[assembly: AssemblyCopyright("Copyright © Telveria")]
[assembly: ComVisible(false)]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
