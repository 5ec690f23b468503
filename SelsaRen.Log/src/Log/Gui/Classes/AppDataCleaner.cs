using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Log.Gui.Forms;
using SelsaRen.Log.Gui.Properties;

namespace SelsaRen.Log.Gui.Classes
{
	/// <summary>
	/// This class is responsible for cleaning the application data
	/// </summary>
    public static class AppDataCleaner
    {
		/// <summary>
		/// Gets the total size of the application log
		/// </summary>
		/// <value>The total size of the application log.</value>
		public static string TotalSizeOfAppLogs
		{
			get
			{
				return CalculateTotalSizeOfAppLog();
			}
		}

		/// <summary>
		/// Gets the total size of the application metadata
		/// </summary>
		/// <value>The total size of the application metadata.</value>
		public static string TotalSizeOfAppMetadata
		{
			get
			{
				return CalculateTotalSizeOfAppMetadata();
			}
		}

		/// <summary>
		/// Calculates the total size of app log
		/// </summary>
		/// <returns></returns>
        private static string CalculateTotalSizeOfAppLog()
        {
            // Sizes are returned as display text. The number is formatted with two decimals in the
            // current culture.
            string logFolderPath = Utils.ApexLogLogFolder;
            long returnLogSize = 0;

            try
            {
                if (Directory.Exists(logFolderPath))
                {
                    // AllDirectories includes subfolders. One unreadable subfolder throws, the
                    // catch swallows it, and the whole total then shows as 0.00 MB.
                    returnLogSize = new DirectoryInfo(logFolderPath).GetFiles("*.*", SearchOption.AllDirectories).Sum(file => file.Length);
                }
            }
            catch { }

            return string.Format("{0:F2} MB", ConvertBytesToMegabytes(returnLogSize));
        }

		/// <summary>
		/// Calculates the total size of app metadata
		/// </summary>
		/// <returns></returns>
		private static string CalculateTotalSizeOfAppMetadata()
        {
            // This is the same folder that CleanAppMetadata deletes.
            string metadataFolderPath = Utils.ApexLogAppDataFolder + "\\LogData";
            long returnMetadataSize = 0;

            try
            {
                if (Directory.Exists(metadataFolderPath))
                {
                    returnMetadataSize = new DirectoryInfo(metadataFolderPath).GetFiles("*.*", SearchOption.AllDirectories).Sum(file => file.Length);
                }
            }
            catch { }

            return string.Format("{0:F2} MB", ConvertBytesToMegabytes(returnMetadataSize));
        }

		/// <summary>
		/// Cleans up the app log.
		/// </summary>
		public static void CleanAppLogs(int olderThanDays)
        {
            string logFolderPath = Utils.ApexLogLogFolder;

            if (Directory.Exists(logFolderPath))
            {
                try
                {
                    // The cutoff is taken in local time. With olderThanDays = 7, files last
                    // written more than 7 days ago are deleted, and 0 selects everything written
                    // before now. ToArray fixes the list before deleting, and the first failed
                    // delete stops the loop, leaving the rest in place.
                    foreach (FileInfo file in new DirectoryInfo(logFolderPath).GetFiles("*.*", SearchOption.AllDirectories).Where(file => file.LastWriteTime < DateTime.Now - TimeSpan.FromDays(olderThanDays)).ToArray())
                    {
                        file.Delete();
                    }
                }
                catch { }
            }
        }

		/// <summary>
		/// Cleans up the app log metadata.
		/// </summary>
		public static void CleanAppMetadata()
        {
            string metadataFolderPath = Utils.ApexLogAppDataFolder + "\\LogData";
            
            try
            {
                if (Directory.Exists(metadataFolderPath))
                {
                    // The whole folder is removed recursively. Errors are swallowed, so a partly
                    // deleted folder can remain.
                    Directory.Delete(metadataFolderPath, true);
                }
            }
            catch { }
        }

		/// <summary>
		/// Converts the bytes to megabytes.
		/// </summary>
		/// <param name="bytes">The bytes.</param>
		/// <returns></returns>
        private static double ConvertBytesToMegabytes(long bytes)
        {
            // The divisor is 1024 × 1024. For example, 5,242,880 bytes gives 5.00.
            return (bytes / 1024f) / 1024f;
        }
    }
}
