using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Management;

namespace YouTubeDownloader
{
    /// <summary>
    /// Model and serial of one physical disk as read from its storage descriptor.
    /// </summary>
    class HardDiskDetails
    {
        internal string ModelNumber = string.Empty;
        internal string SerialNumber = string.Empty;
    }
    class cHardDisk
    {
        /// <summary>
        /// Read from native memory with Marshal.PtrToStructure, so field order and sizes must match
        /// the native layout.
        /// </summary>
        public struct STORAGE_DEVICE_DESCRIPTOR
        {
            public UInt32 Version;
            public UInt32 Size;
            public Char DeviceType;
            public Char DeviceTypeModifier;
            public Byte RemovableMedia;
            public Byte CommandQueueing;
            public UInt32 VendorIdOffset;
            public UInt32 ProductIdOffset;
            public UInt32 ProductRevisionOffset;
            public UInt32 SerialNumberOffset;
            public STORAGE_BUS_TYPE BusType;
            public UInt32 RawPropertiesLength;
            public IntPtr RawDeviceProperties;
        }

        public enum STORAGE_BUS_TYPE
        {
            BusTypeUnknown = 0x00,
            BusTypeScsi = 0x1,
            BusTypeAtapi = 0x2,
            BusTypeAta = 0x3,
            BusType1394 = 0x4,
            BusTypeSsa = 0x5,
            BusTypeFibre = 0x6,
            BusTypeUsb = 0x7,
            BusTypeRAID = 0x8,
            BusTypeMaxReserved = 0x7F
        }

        public enum STORAGE_PROPERTY_ID
        {
            StorageDeviceProperty = 0,
            StorageAdapterProperty
        }

        public enum STORAGE_QUERY_TYPE
        {
            PropertyStandardQuery = 0,
            PropertyExistsQuery,
            PropertyMaskQuery,
            PropertyQueryMaxDefined
        }

        public struct STORAGE_PROPERTY_QUERY
        {
            public STORAGE_PROPERTY_ID PropertyId;
            public STORAGE_QUERY_TYPE QueryType;
            public IntPtr AdditionalParameters;
        }

        /// <summary>
        /// The device handle is passed as UInt32, matching the type returned by the CreateFile
        /// declaration below.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern int DeviceIoControl(
          UInt32 hDevice,
          UInt32 dwIoControlCode,
          ref STORAGE_PROPERTY_QUERY lpInBuffer, //in
          int nInBufferSize,
          IntPtr lpOutBuffer, //out
          int nOutBufferSize,
          ref UInt32 lpbytesReturned, //out
          int lpOverlapped);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern UInt32
        CreateFile(
        string lpFileName,
        UInt32 dwDesiredAccess,
        UInt32 dwShareMode,
        int lpSecurityAttributes,
        UInt32 dwCreationDisposition,
        UInt32 dwFlagsAndAttributes,
        int hTemplateFile
        );

        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Lists disks from WMI Win32_DiskDrive that report a non-empty serial. Any failure is
        /// swallowed and the disks gathered so far are returned, possibly an empty list.
        /// </summary>
        internal static List<HardDiskDetails> GetHardDiskDetails()
        {
            List<HardDiskDetails> hardDisks = new List<HardDiskDetails>();
            ManagementObjectSearcher moSearcher = null;
            try
            {
                moSearcher = new ManagementObjectSearcher("select * from Win32_DiskDrive");
                ManagementObjectCollection moCollection = moSearcher.Get();
                foreach (ManagementObject mo in moCollection)
                {
                    // Name is the device path that GetDriveSerialNo opens directly.
                    string ss = mo["Name"].ToString();
                    string sModelNo = string.Empty;
                    string sSerNo = GetDriveSerialNo(ss, out sModelNo);
                    if (!string.IsNullOrEmpty(sSerNo))
                    {
                        string st = sModelNo;
                        // The compared text is assembled piecewise. Disks whose lowercased model
                        // contains it are left out of the list.
                        string ss1 = "vm";
                        ss1 += "wa";
                        ss1 += "re";
                        if (!string.IsNullOrEmpty(st))
                        {
                            st = st.ToLower();
                        }
                        if (!st.Contains(ss1))
                        {
                            HardDiskDetails hdd = new HardDiskDetails();
                            hdd.ModelNumber = sModelNo;
                            hdd.SerialNumber = sSerNo;
                            hardDisks.Add(hdd);
                        }                      
                    }

                }
                if (moCollection != null)
                {
                    moCollection.Dispose();
                }
                moCollection = null;
            }
            catch (Exception)
            {
                
            }
            finally
            {
                if (moSearcher != null)
                {
                    moSearcher.Dispose();
                }
                moSearcher = null;
            }
            return hardDisks;
        }
        /// <summary>
        /// Opens the drive by path, queries its device descriptor and returns the decoded serial,
        /// with the product id in sModelNo. Returns empty when the drive cannot be opened or the
        /// query fails.
        /// </summary>
        private static string GetDriveSerialNo(string driveName,out string sModelNo)
        {
            string serial = string.Empty;
            sModelNo = string.Empty;
            try
            {
                UInt32 driveHandle = CreateFile(driveName, 0, 0x03, 0, 0x03, 0, 0);
                if (driveHandle != 0)
                {
                    STORAGE_PROPERTY_QUERY query;
                    UInt32 bytesRead = 0;
                    // The descriptor and the strings its offsets point to all lie in this one
                    // buffer.
                    int outBufSize = 1000;

                    query = new STORAGE_PROPERTY_QUERY();
                    query.PropertyId = STORAGE_PROPERTY_ID.StorageDeviceProperty;
                    query.QueryType = STORAGE_QUERY_TYPE.PropertyStandardQuery;
                    IntPtr outBuf = Marshal.AllocHGlobal((int)outBufSize);
                    int inBufSize = Marshal.SizeOf(query);

                    if (DeviceIoControl(driveHandle, 0x2D1400, ref query, Marshal.SizeOf(query), outBuf, outBufSize, ref bytesRead, 0) != 0)
                    {
                        STORAGE_DEVICE_DESCRIPTOR descriptor = (STORAGE_DEVICE_DESCRIPTOR)Marshal.PtrToStructure(outBuf, typeof(STORAGE_DEVICE_DESCRIPTOR));
                        // An offset of 0 means the descriptor carries no such string.
                        if (descriptor.SerialNumberOffset > 0)
                        {
                            serial = Marshal.PtrToStringAnsi((IntPtr)(outBuf.ToInt32() + descriptor.SerialNumberOffset)).Trim();
                        }
                        if (descriptor.ProductIdOffset > 0)
                        {
                            sModelNo = Marshal.PtrToStringAnsi((IntPtr)(outBuf.ToInt32() + descriptor.ProductIdOffset)).Trim();
                        }
                        string sOutPut = string.Empty;
                        if (!string.IsNullOrEmpty(serial))
                        {
                            // The serial is read as hex text, two digits per character, so "3132"
                            // becomes "12". Odd length or non-hex digits throw, and the outer
                            // catch returns the undecoded serial.
                            for (int i = 0; i < serial.Length; i += 2)
                            {
                                int value = Convert.ToInt32(serial.Substring(i, 2), 16);
                                sOutPut += ((char)value);
                            }
                            sOutPut = sOutPut.Trim();
                            serial = string.Empty;
                            // Each character pair is then swapped, turning "BADC" into "ABCD". An
                            // odd decoded length throws on the last pair, returning only the pairs
                            // swapped so far.
                            for (int i = 0; i < sOutPut.Length; i += 2)
                            {
                                serial = serial + sOutPut[i + 1] + sOutPut[i];
                            }
                        }
                    }
                    Marshal.FreeHGlobal(outBuf);
                    CloseHandle((IntPtr)driveHandle);
                }
            }
            catch (Exception)
            {
            
            }
            return serial;

        }

    }
}
