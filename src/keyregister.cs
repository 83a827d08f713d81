/*
 * Builds a machine fingerprint from WMI data (disk, operating system, processor, baseboard) plus
 * the application's product name and version, then sends it as query parameters in an HTTP GET to
 * a vendor endpoint. trial() sends this to the trial address. full() adds the given product key
 * and sends it to the register address, but only when checkConnection.isNetWorkconnected() returns
 * true. Neither method returns a value, and request failures surface only as a message box.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.Net;

namespace outlookAttachmentReminder
{
    class keyRegister
    {
        /// <summary>
        /// Sends the fingerprint to the trial endpoint, with no connectivity check beforehand.
        /// </summary>
        public static void trial()
        {
            // Each value starts empty, so a WMI class that reports no instances still contributes
            // an empty parameter rather than null.
            string HDModel = "";
            string OS = "";
            string SerialNumber = "";
            string SystemName = "";
            string UserName = "";
            string Processor = "";
            string ProcessorId = "";
            string BaseBoard_Product = "";
            string BaseBoard_Manufacturer = "";
            string signature = "";
            // Application.ProductName and ProductVersion describe the running application, so both
            // requests identify which product and build is reporting.
            string productName = Application.ProductName;
            string productVersion = Application.ProductVersion;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

            // Each loop assigns on every instance it visits, so only the last instance counts. On
            // a machine with two disks, the second disk's Model and Signature replace the first.
            // The other WMI loops below behave the same way.
            foreach (ManagementObject wmi_HD in searcher.Get())
            {
                HDModel = wmi_HD["Model"].ToString().Trim();
                signature= wmi_HD["Signature"].ToString().Trim();
            }

            searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
            foreach (ManagementObject wmi_OS in searcher.Get())
            {
                OS = wmi_OS["Caption"].ToString().Trim();
                SerialNumber = wmi_OS["SerialNumber"].ToString().Trim();
                SystemName = wmi_OS["CSNAME"].ToString().Trim();
                // The operating system's Description property is what gets sent under the UserName
                // parameter.
                UserName = wmi_OS["Description"].ToString().Trim();
            }
            searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (ManagementObject wmi in searcher.Get())
            {
                Processor = wmi["Name"].ToString().Trim();
                ProcessorId = wmi["ProcessorId"].ToString().Trim();
            }
            searcher = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
            foreach (ManagementObject wmi in searcher.Get())
            {
                BaseBoard_Product = wmi["Product"].ToString().Trim();
                BaseBoard_Manufacturer = wmi["Manufacturer"].ToString().Trim();
            }


            String siteURL = "http://www.vendor.example/products/trial.php";
  
            // Only the web request sits inside this try; the WMI queries above run before it and
            // outside it.
            try
            {
                // DownloadString issues the GET with every value appended as read. The returned
                // text is discarded, and nothing here inspects a server reply.
                WebClient myWebClient1 = new WebClient();
                //Provides common methods for sending data to and receiving data from a resource identified by a URI.


                // Set the url with query strings.
                myWebClient1.DownloadString(siteURL + "?driveModel=" + HDModel + "&OS=" + OS + "&SerialNumber=" + SerialNumber + "&SystemName=" + SystemName + "&UserName=" + UserName 
                    + "&Processor=" + Processor + "&ProcessorId=" + ProcessorId + "&signature=" + signature + "&BaseBoard_Product=" + BaseBoard_Product + "&BaseBoard_Manufacturer=" + BaseBoard_Manufacturer + "&productName=" + productName + "&ProductVersion=" + productVersion);
            }
            catch
            {
                // Any exception from the request leads to this one message, not just a
                // name-resolution failure.
                MessageBox.Show("The Network could not be resolved. Please check your network connection", "Information");
            }

        }

        /// <summary>
        /// Sends the same fingerprint as trial() plus productKey to the register endpoint. It only
        /// does so when checkConnection.isNetWorkconnected() returns true.
        /// </summary>
        public static void full(string productKey)
       {
            string HDModel = "";
            string OS = "";
            string SerialNumber = "";
            string SystemName = "";
            string UserName = "";
            string Processor = "";
            string ProcessorId = "";
            string BaseBoard_Product = "";
            string BaseBoard_Manufacturer = "";
            string signature = "";
            string productName = Application.ProductName;
            string productVersion = Application.ProductVersion;
            // This collection duplicates the one in trial(), so a field added or changed in one
            // method must also be changed in the other to keep the two requests alike.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

            foreach (ManagementObject wmi_HD in searcher.Get())
            {
                HDModel = wmi_HD["Model"].ToString().Trim();
                signature = wmi_HD["Signature"].ToString().Trim();
            }

            searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
            foreach (ManagementObject wmi_OS in searcher.Get())
            {
                OS = wmi_OS["Caption"].ToString().Trim();
                SerialNumber = wmi_OS["SerialNumber"].ToString().Trim();
                SystemName = wmi_OS["CSNAME"].ToString().Trim();
                UserName = wmi_OS["Description"].ToString().Trim();
            }
            searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (ManagementObject wmi in searcher.Get())
            {
                Processor = wmi["Name"].ToString().Trim();
                ProcessorId = wmi["ProcessorId"].ToString().Trim();
            }
            searcher = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
            foreach (ManagementObject wmi in searcher.Get())
            {
                BaseBoard_Product = wmi["Product"].ToString().Trim();
                BaseBoard_Manufacturer = wmi["Manufacturer"].ToString().Trim();
            }
            // if network is available, register the product key

            if (checkConnection.isNetWorkconnected())
            {
                // If isNetWorkconnected() returns false, the method ends here with no request and
                // no message, and the caller gets no sign of the outcome.
                String siteURL = "http://www.vendor.example/products/register.php";
  
            try
            {
                // The parameters match trial()'s, in the same order, with productkey appended last
                // exactly as passed in.
                WebClient myWebClient1 = new WebClient();
                //Provides common methods for sending data to and receiving data from a resource identified by a URI.


                // Set the url with query strings.
                myWebClient1.DownloadString(siteURL+ "?driveModel=" + HDModel + "&OS=" + OS + "&SerialNumber=" + SerialNumber + "&SystemName=" + SystemName + "&UserName=" + UserName 
                    + "&Processor=" + Processor + "&ProcessorId=" + ProcessorId + "&signature=" + signature + "&BaseBoard_Product=" + BaseBoard_Product + "&BaseBoard_Manufacturer=" + BaseBoard_Manufacturer + "&productName=" + productName + "&ProductVersion=" + productVersion+ "&productkey=" + productKey);
            }
            catch
            {
                // This is the same catch-all message as in trial(). A failure here is shown to the
                // user but is not reported back to the caller.
                MessageBox.Show("The Network could not be resolved. Please check your network connection", "Information");
            }
            }

        }
    }
}
