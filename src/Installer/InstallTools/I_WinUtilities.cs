/*
 * Declares the Windows setup operations an installer can call on: user accounts, folder
 * permissions, running executables, services, application pools, event sources, privileges and
 * shortcuts. Most members return a string, while user creation returns a bool.
 */
using System;

namespace Installer.InstallTools
{
    public interface I_WinUtilities
    {
        bool CreateWindowsUser(String userName, String userPassword, Boolean adminprivs);

        String SetVirtualRootVersion(String rootName);

        String SetWritePermissions(String userName, String folderName);

        String assignFullFolderControl(String userName, String folderName);

        String GiveUsersReadWrite(String folderName);

        String RunExecutable(String cmd, String args);

        /// <summary>
        /// Takes the same command and argument pair as RunExecutable, as a separate entry for
        /// 64-bit systems.
        /// </summary>
        String RunExecutableOn64bitOS(String cmd, String args);

        String RegisterService(String serviceName, String servicePath, String serviceParams, String serviceDesc);

        String SetApplicationPool(String sIONWeb);

        String SetExecutePermissions(String sIONWeb);

        String SetAdminOnly(String name);

        void CreateEventSource(String sourceName);

        String AddLSAPrivileges(String userName, String privilege);

        void RemoveWindowsShortcut(String shortcutLocation);
    }
}
