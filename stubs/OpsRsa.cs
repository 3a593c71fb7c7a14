// Stand-in for the OPS string obfuscator's RSA decryptor (OPS.Rsa). It decodes nothing: each
// hidden literal reads as a short opaque token made from its cipher bytes, the same every time.
using System;
using System.Linq;

namespace OPS.Rsa
{
    public delegate byte[] HashFunctionDelegate(byte[] data);

    public static class Process
    {
        public static HashFunctionDelegate HashFunction;

        public static string Decrypt(string xmlKey, int keySize, byte[] data)
        {
            return "#" + string.Concat(data.Take(4).Select(b => b.ToString("x2")));
        }
    }
}
