/*
 * Builds a machine fingerprint string from WMI: the volume serial number of drive C: followed by
 * the socket designation and processor ID of each processor WMI reports, with spaces removed. The
 * parameterless overload never logs; with logging on, each processor's two values and the final ID
 * go to the shared log as one block.
 */
using System;
using System.Collections;
using System.Management;
using Registration.Utilities;

namespace Registration.Managers
{
	public class HardwareManager
	{
        public static string GetHardwareId()
        {
            return GetHardwareId(false);
        }

		public static string GetHardwareId(bool writeToLog)
        {
            string bios = "";


            //------ HDD ID - VolumeSerialNumber -
            ManagementObject d = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            d.Get();
            // The volume serial is the start of the ID; processor values are appended after it in
            // enumeration order.
            bios = (string)d["VolumeSerialNumber"];

            //------ CPU ID ---
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_Processor");
            ManagementObjectCollection moc = searcher.Get();
            ArrayList log = new ArrayList();

            foreach (ManagementObject mo in moc)
            {
                log.Add("SocketDesignation: " + mo["SocketDesignation"]);
                log.Add("ProcessorId: " + mo["ProcessorId"]);
                bios = bios + mo["SocketDesignation"];
                bios = bios + mo["ProcessorId"];
            }

            // Spaces are stripped after joining, e.g. serial "1A2B" plus socket "CPU 0" gives
            // "1A2BCPU0" before the processor ID.
            bios = bios.Replace(" ", "");
            log.Add("Hardware ID: " + bios);

            // Write result to log file
            if (writeToLog)
            {
                LogManager.Current.WriteBlock((string[])log.ToArray(typeof(string)));
            }
            return bios.Trim();
		}
	}
}
