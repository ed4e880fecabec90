/*
 * Hashes a whole file with SHA-256 and returns the 32-byte digest as 64 uppercase hex characters;
 * exceptions from opening or reading the file reach the caller.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Priretro.Cryptography
{
    public class ChecksumGenerator
    {
        public string Generate_SHA256(string filename)
        {
            using (FileStream fs = File.OpenRead(filename))
            {
                SHA256Managed sha256 = new SHA256Managed();
                byte[] fileBytes = sha256.ComputeHash(fs);
                string hashAsString = BitConverter.ToString(fileBytes)
                    .Replace("-", String.Empty);

                return hashAsString;
            }
        }
    }
}
