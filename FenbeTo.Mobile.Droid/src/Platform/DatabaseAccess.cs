/*
 * Supplies Android storage settings: a fixed database file name, a cache application ID, and file
 * paths resolved under the Personal special folder.
 */
using FenbeTo.Mobile.Abstractions;
using System;

namespace FenbeTo.Mobile.Droid.Platform
{
    public class DatabaseAccess : IDatabaseAccess
    {
        #region IDatabaseAccess

        public string FileName => "fenbetov2.db3";

        public string BarrelApplicationID => "FenbeToLiteCache";

        public string GetLocalFilePath(string filePath)
        {
            // Path.Combine joins the folder and filePath, so FileName yields the database's full
            // local path; an absolute filePath replaces the folder.
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), filePath);
        }
        #endregion
    }

}
