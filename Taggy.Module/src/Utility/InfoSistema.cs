/*
 * Collects identifiers of the local machine into one Identificativi_Hardware: the C: volume
 * serial, the MAC addresses of active Ethernet and Wi-Fi adapters, the processor ID, the baseboard
 * serial and the OS product ID. These come from WMI queries and NetworkInterface. Each value is
 * fetched in its own try block, so a failure sets only that value to "N/A", writes a console
 * message and lets the remaining sections run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;

namespace Taggy.Module.Utility
{
    public static class InfoSistema
    {
        /// <summary>
        /// Each WMI query keeps only its first row; when a query succeeds but returns no rows, the
        /// property stays null rather than "N/A".
        /// </summary>
        public static Identificativi_Hardware Recupera_IdentificativiHardware()
        {
            var x = new Identificativi_Hardware();

            #region "Recupero Serial Number del disco fisico (partizione C:)"
            try
            {
                // The value is the serial of the logical C: volume, as reported by
                // Win32_LogicalDisk.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                        "SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE Caption = 'C:'");

                foreach (ManagementObject mo in searcher.Get())
                {
                    x.HDD_SerialNumber = mo["VolumeSerialNumber"]?.ToString();
                    break; // Prendi il primo risultato e esci
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Errore nel recupero del Serial Number del disco: " + e.Message);
                x.HDD_SerialNumber = "N/A";
            }
            #endregion

            #region "Recupero MAC Address della/e schede di rete (Prende il primo valido o una loro combinazione)"
            // The list is created before the try so the catch can append "N/A" to it; any
            // addresses added before the failure stay alongside that marker.
            x.Mac_Addresses = new List<string>();
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Considera solo interfacce attive e fisiche (non loopback o virtuali semplici)
                    if (ni.OperationalStatus == OperationalStatus.Up &&
                        (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                         ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                    {
                        // Evita schede di rete che non sono effettivamente utilizzate
                        if (!string.IsNullOrEmpty(ni.GetPhysicalAddress().ToString()))
                        {
                            // Each byte becomes two uppercase hex digits joined by colons, e.g.
                            // bytes 0x00,0x1A,0x2B,0x3C,0x4D,0x5E give 00:1A:2B:3C:4D:5E; there is
                            // one entry per qualifying adapter, in the order the system lists
                            // them.
                            x.Mac_Addresses.Add(string.Join(":", ni.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Errore nel recupero dei MAC Address: " + e.Message);
                x.Mac_Addresses.Add("N/A");
            }
            #endregion

            #region "Recupero ID del processore"
            try
            {
                // Win32_Processor can return one row per processor; only the first row's ID is
                // kept.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
                foreach (ManagementObject mo in searcher.Get())
                {
                    x.CPU_ID = mo["ProcessorId"]?.ToString();
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Errore nel recupero del CPU ID: " + e.Message);
                x.CPU_ID = "N/A";
            }
            #endregion

            #region "Recupero Serial Number della motherboard"
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard");
                foreach (ManagementObject mo in searcher.Get())
                {
                    x.Motherboard_SerialNumber = mo["SerialNumber"]?.ToString();
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Errore nel recupero del Serial Number della Motherboard: " + e.Message);
                x.Motherboard_SerialNumber = "N/A";
            }
            #endregion

            #region "Recupero ID di installazione del Sistema Operativo"
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProductID FROM Win32_OperatingSystem");
                foreach (ManagementObject mo in searcher.Get())
                {
                    x.OS_InstallationId = mo["ProductID"]?.ToString();
                    break; // Restituisce ProductId (più simile a ProductKey) il vero Installation ID è più complesso
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Errore nel recupero dell'OS Installation ID: " + e.Message);
                x.OS_InstallationId = "N/A";
            }
            #endregion

            return x;
        }
    }

    /// <summary>
    /// Plain holder for the gathered values; Mac_Addresses is null until
    /// Recupera_IdentificativiHardware assigns a list.
    /// </summary>
    public class Identificativi_Hardware
    {
        public string HDD_SerialNumber { get; set; }
        public List<string> Mac_Addresses { get; set; }
        public string CPU_ID { get; set; }
        public string Motherboard_SerialNumber { get; set; }
        public string OS_InstallationId { get; set; }
    }
}
