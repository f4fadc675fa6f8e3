/*
 * Grants Users modify rights on a folder, then creates a non-administrator account.
 */
#:project src/Installer.csproj
using Installer.InstallTools;

var tools = new WinUtilities();
Console.Write(tools.GiveUsersReadWrite("/srv/web"));
Console.WriteLine(tools.CreateWindowsUser("web", "secret", false));
