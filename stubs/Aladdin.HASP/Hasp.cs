// Stand-in for the SDK of the Aladdin HASP dongle, a device that cannot be had here and that no
// package registry serves. It holds only the members that Torvero.HASP.Utilities calls, and it
// always refuses, as when no dongle is attached: nothing makes it report a dongle or a feature.
using System;

namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk,
        DongleNotFound
    }

    public enum HaspFileId
    {
        ReadOnly
    }

    public struct HaspFeature
    {
        public static HaspFeature FromFeature(int feature)
        {
            return new HaspFeature();
        }
    }

    public class Hasp : IDisposable
    {
        public Hasp(HaspFeature feature)
        {
        }

        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            return HaspStatus.DongleNotFound;
        }

        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.DongleNotFound;
        }

        public HaspFile GetFile(HaspFileId fileId)
        {
            return new HaspFile();
        }

        public void Dispose()
        {
        }
    }

    public class HaspFile
    {
        public bool IsValid()
        {
            return false;
        }

        public HaspStatus FileSize(ref int size)
        {
            return HaspStatus.DongleNotFound;
        }

        public HaspStatus Read(byte[] buffer, int offset, int count)
        {
            return HaspStatus.DongleNotFound;
        }
    }
}
