/*
 * Splits a SQL Server name of the form machine\instance into its parts and decides, by DNS lookup,
 * whether that machine is this one. The copy constructor and the field-by-field constructor take
 * IsLocalServer as given instead of resolving it.
 */
using System;
using System.Linq;
using System.Net;
using SelsaRen.Ssc.Communication;

namespace SelsaRen.Engine.Communication
{
    [Serializable()]
    public class SqlServerName
    {
        public SqlServerName(string fullServerName, string machineNetBiosAddress)
        {
            MachineNetBiosAddress = machineNetBiosAddress;

            // Local aliases become this machine's name first, so "." yields a MachineAddress equal
            // to Environment.MachineName.
            if (fullServerName.Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                fullServerName.Equals(".", StringComparison.OrdinalIgnoreCase))
                fullServerName = System.Environment.MachineName;

            // Empty segments are dropped: "SRV01\SQL2016" gives "SRV01" and "SQL2016", "SRV01"
            // alone gets instance "(local)", "a\b\c" ignores "c", and an empty name leaves no
            // segment, so the next line throws.
            string[] serverSplit = fullServerName.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            MachineAddress = serverSplit[0];
            if (serverSplit.Length > 1) InstanceName = serverSplit[1];
            else InstanceName = "(local)";

            IsLocalServer = IsLocalHost(MachineAddress);
            // The machine counts as local if either the given address or the NetBIOS address
            // resolves to this host.
            if (string.IsNullOrWhiteSpace(MachineNetBiosAddress) == false)
                IsLocalServer |= IsLocalHost(MachineNetBiosAddress);
        }

        public SqlServerName(string machineAddress, string instanceName, bool isLocalServer, string machineNetBiosAddress)
        {
            MachineAddress = machineAddress;
            InstanceName = instanceName;
            IsLocalServer = isLocalServer;
            MachineNetBiosAddress = machineNetBiosAddress;
        }

        public SqlServerName(SqlServerName other)
        {
            MachineAddress = other.MachineAddress;
            InstanceName = other.InstanceName;
            IsLocalServer = other.IsLocalServer;
            MachineNetBiosAddress = other.MachineNetBiosAddress;
        }

        public SqlServerName()
        {
        }

        public string FullServerName
        {
            // Rebuilt from the parts, so "SRV01" alone reads back as "SRV01\(local)".
            get { return $@"{MachineAddress}\{InstanceName}"; }
        }

        public string InstanceName { get; private set; }

        public bool IsLocalServer { get; private set; }

        public string MachineAddress { get; private set; }

        public string MachineNetBiosAddress { get; private set; }

        public static bool IsLocalHost(string host)
        {
            if (string.IsNullOrEmpty(host))
                return false;

            // Any host IP that is loopback or belongs to this machine makes the host local, so
            // "localhost" gives true; a failed DNS lookup returns false rather than throwing.
            try
            {
                // get host IP addresses
                var hostIPs = Dns.GetHostAddresses(host);
                // get local IP addresses
                var localIPs = Dns.GetHostAddresses(Dns.GetHostName());

                // test if any host IP equals to any local IP or to localhost
                return hostIPs.Any(hostIP => IPAddress.IsLoopback(hostIP) || localIPs.Contains(hostIP));
            }
            catch
            {
                return false;
            }
        }
    }
}
