/*
 * Declares SSPI-style interop types: two 8-byte structs of paired 32-bit halves and the
 * SecurityBufferType codes.
 */
namespace Rallatro.Networking.Proxy
{
    struct SECURITY_HANDLE
    {
        public uint LowPart;
        public uint HighPart;
    }
    struct SECURITY_INTEGER
    {
        public uint LowPart;
        public int HighPart;
    }
    enum SecurityBufferType : int
    {
        SECBUFFER_VERSION = 0, 
        /// <summary>
        /// SECBUFFER_VERSION and SECBUFFER_EMPTY share the value 0, so ToString on 0 may print
        /// either name.
        /// </summary>
        SECBUFFER_EMPTY = 0, 
        SECBUFFER_DATA = 1, 
        SECBUFFER_TOKEN = 2, 
    }
}
