using System;
using System.IO;
using abMessageTargetBase;
using Interop.ABBusinessLayer;
using Sage.Messaging;
using System.Runtime.InteropServices;

namespace abMiddleLayerTargets
{
    /// <summary>
    /// The message target class for database utility methods.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("68FFF5A2-6083-41d0-9538-25191248085F")]
    [ProgId("abMiddleLayerTargets.ABUtilitiesTarget")]
    public class ABUtilitiesTarget : ABMessageTarget
    {
        /// <summary>
        /// Returned when the Location node or its Path attribute is missing or empty.
        /// </summary>
        const int UTILITIES_ERROR_PATH_NOT_SPECIFIED = 501;

        const string LOCATION = "//Location";
        const string PATH = "Path";

        public ABUtilitiesTarget()
            : base()
        {
        }

        /// <summary>
        /// Copies the AB database to the specified location.
        /// </summary>
        /// <param name="reader">the reader that has the path for the copy operation.</param>
        /// <returns></returns>
        public string CopyDatabase(IMessageTypeDescriptorReader reader)
        {
            string response = "";

            // get the path that will be used for the copy.
            string dbPath = "";
            // Only the first Location node is read; a missing node and an empty Path give the same
            // error.
            IMessageTypeDescriptorIterator targetIter = reader.Select(LOCATION);
            if (targetIter.MoveNext())
            {
                dbPath = targetIter.GetAttribute(PATH);
            }

            // Checked before the try, so no utilities object is created for a request without a
            // path.
            if (dbPath == "")
            {
                return _CreateErrorResponse(_FormatErrorString(UTILITIES_ERROR_PATH_NOT_SPECIFIED, "The path was not specified."));
            }

            try
            {
                // Create the database utilities object and copy the database
                IABDatabaseUtilities dbUtil = (IABDatabaseUtilities)factoryManager.CreateObjectEx(typeof(ABDatabaseUtilitiesClass).GUID, typeof(IABDatabaseUtilities).GUID);
                dbUtil.CopyDatabase(dbPath);

                // Create the response list note - we're creating a response because it's required here, but for this particular 
                // call, it's really not needed.
                response = _CreateSuccessResponse("<empty/>");
            }
            catch (System.Exception err)
            {
                // Any exception from creating the utilities object or copying the database is
                // returned as an error response.
                response = _CreateErrorResponse(_FormatErrorString(err));
            }

            return response;
        }
    }
}
