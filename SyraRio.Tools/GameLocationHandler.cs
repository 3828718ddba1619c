/*
 * Resolves, once per process, the game folder and the game XSD schema file by joining a base
 * folder with relative paths from the settings. The base folder is the per-user local app data
 * folder when the program runs as a ClickOnce network deployment, and the startup folder
 * otherwise. If the result is missing, the fixed path constant is tried instead. The two read-only
 * properties return what the static constructor stored.
 */
using System.Deployment.Application;
using System.Windows.Forms;
using System.IO;
using SyraRio.Tools.Properties;

namespace SyraRio.Tools
{
    /// <summary>
    /// LocalAppDataPath, StartUpPath, 
    /// </summary>
    static class GameLocationHandler
    {
        const string path = @"D:\Persones\Selrelia\Programs\SyraRio\SyraRio2\SyraRio\bin\Debug";

        static string gameFolderPath;
        static string gameXSDPath;

        /// <summary>
        /// Runs once, before the first use of either property. SetGameXSDPath can throw from here,
        /// so a missing schema surfaces as a TypeInitializationException and leaves the class
        /// unusable for the rest of the process.
        /// </summary>
        static GameLocationHandler()
        {
            SetGameFolderPath();
            SetGameXSDPath();
        }

        static private void SetGameFolderPath()
        {
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                gameFolderPath = System.Windows.Forms.Application.LocalUserAppDataPath + Path.DirectorySeparatorChar + Settings.Default.GameFolderRelPath;
            }
            else
            {
                gameFolderPath = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + Settings.Default.GameFolderRelPath;
            }

            if (!Directory.Exists(gameFolderPath))//during debuging
            {
                gameFolderPath = path + Path.DirectorySeparatorChar + Settings.Default.GameFolderRelPath;
            }

            // A missing folder only shows a message box; the fallback path is kept and returned
            // anyway.
            if (!Directory.Exists(gameFolderPath))
            {
                MessageBox.Show("gameFolderPath not found");
            }
        }
        static private void SetGameXSDPath()
        {
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                gameXSDPath = Application.LocalUserAppDataPath + Path.DirectorySeparatorChar + Settings.Default.GameXsdLocation;
            }
            else
            {
                gameXSDPath = Application.StartupPath + Path.DirectorySeparatorChar + Settings.Default.GameXsdLocation;
            }

            if (!File.Exists(gameXSDPath))//during debuging
            {
                gameXSDPath = path + Path.DirectorySeparatorChar + Settings.Default.GameXsdLocation;
            }

            if (File.Exists(gameXSDPath)==false)
            {
                throw new FileNotFoundException("Cann't find file whith XSD schema for Games " + gameXSDPath, gameXSDPath);
            }

        }

        static public string GameFolderPath
        {
            get {return gameFolderPath;}
        }
        static public string GameXSDPath
        {
            get {return gameXSDPath;}
        }
    }
}
