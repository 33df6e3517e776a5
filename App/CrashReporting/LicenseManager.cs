/*
 * Builds machine-bound license requests and verifies, stores and re-checks signed license keys on
 * disk. A key is a base64url payload and a base64url RSA signature joined by a dot; VerifyKey
 * decodes it, picks a public key by a payload field, checks the signature, then checks the machine
 * fingerprint, product name, expiry and a last-seen date kept next to the license file.
 * SaveLicense verifies a key before writing it, and ValidateLicense rereads the stored key and can
 * also match customer hashes. Each successful save or validation moves the last-seen date forward,
 * which later checks use to spot a clock set back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace App.CrashReporting
{
    internal static class LicenseManager
    {
        /// <summary>
        /// Result codes returned by SaveLicense, ValidateLicense and VerifyKey; zero means every
        /// check passed, and callers compare against these values.
        /// </summary>
        public const int Success = 0;
        public const int FileNotFound = 50;
        public const int InvalidFormat = 51;
        public const int SignatureInvalid = 52;
        public const int MachineMismatch = 53;
        public const int LicenseExpired = 54;
        public const int ClockTampered = 55;
        public const int FingerprintUnavailable = 56;
        public const int UnknownProduct = 57;
        public const int ChecksumMismatch = 58;
        public const int ProductNameMismatch = 59;

        /// <summary>
        /// Pairs a product key id with the RSA public key, as base64 modulus and exponent, that
        /// must have signed that product's payloads.
        /// </summary>
        private class PublicKeyEntry
        {
            public string Product;
            public string Modulus;
            public string Exponent;
        }

        /// <summary>
        /// Holds one entry, so a payload passes the key lookup in VerifyKey only when its key-id
        /// field equals that entry's Product exactly (ordinal string equality).
        /// </summary>
        private static readonly PublicKeyEntry[] PublicKeys = new PublicKeyEntry[1]
        {
            new PublicKeyEntry
            {
                Product = StringResources.cb06887924acfd9684115259de197c517(7795),
                Modulus = StringResources.cb06887924acfd9684115259de197c517(7818),
                Exponent = StringResources.cb06887924acfd9684115259de197c517(8844)
            }
        };

        /// <summary>
        /// Returns the payload as base64url followed by a separator and an 8-character checksum, or
        /// null when no machine fingerprint can be read. The checksum is the first 8 hex characters
        /// of the SHA-256 of the encoded payload text, not of the raw JSON.
        /// </summary>
        public static string BuildLicenseRequest(
            string customerName,
            string customerCode,
            string expiry,
            string option1 = null,
            string option2 = null,
            string option3 = null,
            string option4 = null)
        {
            string fingerprint;
            string source;
            // The fingerprint and its source are embedded raw here; VerifyKey later compares the
            // signed payload against their SHA-256 hex, not these raw values.
            if (!WinSrvClient.MachineFingerprint.TryGet(out fingerprint, out source))
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(5992));
                return null;
            }

            // Option fields pass through CleanField before escaping, so commas, tabs and line
            // breaks become spaces and each value is at most 120 characters; the time field is
            // written unquoted as whole Unix seconds.
            string payload =
                StringResources.cb06887924acfd9684115259de197c517(6140) + JsonEscape(customerName) +
                StringResources.cb06887924acfd9684115259de197c517(6167) + JsonEscape(customerCode) +
                StringResources.cb06887924acfd9684115259de197c517(6182) + JsonEscape(expiry) +
                StringResources.cb06887924acfd9684115259de197c517(6197) + JsonEscape(fingerprint) +
                StringResources.cb06887924acfd9684115259de197c517(6212) + JsonEscape(source) +
                StringResources.cb06887924acfd9684115259de197c517(6227) + JsonEscape(WinSrvClient.MachineFingerprint.Source()) +
                StringResources.cb06887924acfd9684115259de197c517(6242) + JsonEscape(CleanField(option1)) +
                StringResources.cb06887924acfd9684115259de197c517(6255) + JsonEscape(CleanField(option2)) +
                StringResources.cb06887924acfd9684115259de197c517(6268) + JsonEscape(CleanField(option3)) +
                StringResources.cb06887924acfd9684115259de197c517(6281) + JsonEscape(CleanField(option4)) +
                StringResources.cb06887924acfd9684115259de197c517(6294) + UnixTimeSeconds().ToString(CultureInfo.InvariantCulture) +
                StringResources.cb06887924acfd9684115259de197c517(6321);

            string payloadB64 = Base64UrlEncode(Encoding.UTF8.GetBytes(payload));
            // Substring(0, 8) keeps 32 bits of the 64-character hash.
            string checksum = Sha256Hex(Encoding.UTF8.GetBytes(payloadB64)).Substring(0, 8);
            return payloadB64 + StringResources.cb06887924acfd9684115259de197c517(6324) + checksum;
        }

        /// <summary>
        /// Writes the key only after a full VerifyKey pass, so an expired, foreign or tampered key
        /// is never stored; on success expiry holds the payload's expiry text.
        /// </summary>
        public static int SaveLicense(string licenseKey, string product, string environment, out string expiry)
        {
            int check = VerifyKey(licenseKey, product, environment, out expiry);
            if (check != 0)
            {
                return check;
            }

            try
            {
                string path = GetLicensePath(environment);
                EnsureLicenseDirectory(Path.GetDirectoryName(path));
                // The key is trimmed before saving; VerifyKey trims again on read, so surrounding
                // whitespace never matters.
                File.WriteAllText(path, licenseKey.Trim());
                UpdateLastSeen(environment);
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(6327) + expiry);
                return 0;
            }
            catch (Exception ex)
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(6394) + ex.Message);
                // Any file or directory error, including failure to create the folder, is reported
                // as InvalidFormat rather than a separate code.
                return InvalidFormat;
            }
        }

        public static int ValidateLicense(string product, string environment)
        {
            return ValidateLicense(product, environment, null, null);
        }

        /// <summary>
        /// Reads the stored key for this environment and runs VerifyKey on it; a missing file or
        /// any read error gives FileNotFound. Customer checks run only for non-empty arguments, and
        /// the last-seen date is updated only after every check passes.
        /// </summary>
        public static int ValidateLicense(string product, string environment, string customerName, string customerCode)
        {
            string licenseKey;
            try
            {
                string path = GetLicensePath(environment);
                if (!File.Exists(path))
                {
                    return FileNotFound;
                }
                licenseKey = File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(6451) + ex.Message);
                return FileNotFound;
            }

            string expiry;
            string payloadJson;
            int check = VerifyKey(licenseKey, product, environment, out expiry, out payloadJson);
            if (check != 0)
            {
                return check;
            }

            if (!string.IsNullOrEmpty(customerCode))
            {
                // The customer code is hashed as given, while the name below is trimmed and
                // lowercased first, so "  Acme " and "acme" match the same stored hash.
                if (!ConstantTimeEquals(ReadJsonField(payloadJson, StringResources.cb06887924acfd9684115259de197c517(6506)), Sha256Hex(Encoding.UTF8.GetBytes(customerCode))))
                {
                    LogLicense(StringResources.cb06887924acfd9684115259de197c517(6513));
                    return ChecksumMismatch;
                }
            }

            if (!string.IsNullOrEmpty(customerName))
            {
                if (!ConstantTimeEquals(ReadJsonField(payloadJson, StringResources.cb06887924acfd9684115259de197c517(6624)), Sha256Hex(Encoding.UTF8.GetBytes(customerName.Trim().ToLowerInvariant()))))
                {
                    LogLicense(StringResources.cb06887924acfd9684115259de197c517(6631));
                    return ChecksumMismatch;
                }
            }

            UpdateLastSeen(environment);
            LogLicense(StringResources.cb06887924acfd9684115259de197c517(6746) + expiry);
            return 0;
        }

        /// <summary>
        /// Returns the expiry text of the stored key when it fully verifies, or null when it is
        /// missing, fails any check, or an exception occurs.
        /// </summary>
        public static string ReadPayload(string product, string environment)
        {
            try
            {
                string path = GetLicensePath(environment);
                if (!File.Exists(path))
                {
                    return null;
                }
                string expiry;
                return VerifyKey(File.ReadAllText(path), product, environment, out expiry) == 0 ? expiry : null;
            }
            catch { return null; }
        }

        private static int VerifyKey(string licenseKey, string product, string environment, out string expiry)
        {
            string payloadJson;
            return VerifyKey(licenseKey, product, environment, out expiry, out payloadJson);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: shape, base64url decoding,
        /// key lookup, signature, machine, product, expiry format, clock, expiry date. payloadJson
        /// is set as soon as the payload decodes, so it can be non-null even when a later check
        /// fails.
        /// </summary>
        private static int VerifyKey(string licenseKey, string product, string environment, out string expiry, out string payloadJson)
        {
            expiry = null;
            payloadJson = null;

            if (string.IsNullOrEmpty(licenseKey)) return InvalidFormat;

            licenseKey = licenseKey.Trim();
            int dot = licenseKey.IndexOf('.');
            // The dot must split off a non-empty payload and a non-empty signature; for "abc.def"
            // dot is 3 and both parts are used. Only the first dot splits, so any later dot lands
            // in the signature part and fails decoding.
            if (dot <= 0 || dot == licenseKey.Length - 1) return InvalidFormat;

            byte[] payloadData, signature;
            try
            {
                payloadData = Base64UrlDecode(licenseKey.Substring(0, dot));
                signature = Base64UrlDecode(licenseKey.Substring(dot + 1));
            }
            catch { return InvalidFormat; }

            // Base64UrlDecode returns null for a length with remainder 1 mod 4, which cannot be
            // valid base64url.
            if (payloadData == null || signature == null) return InvalidFormat;

            string payload = Encoding.UTF8.GetString(payloadData);
            payloadJson = payload;
            string keyId = ReadJsonField(payload, StringResources.cb06887924acfd9684115259de197c517(6809));

            PublicKeyEntry publicKey = null;
            foreach (var pk in PublicKeys)
            {
                if (pk.Product == keyId) { publicKey = pk; break; }
            }
            if (publicKey == null)
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(6816) + keyId);
                return UnknownProduct;
            }

            // Verify RSA-SHA256 signature
            try
            {
                using (RSA rsa = RSA.Create())
                {
                    rsa.ImportParameters(new RSAParameters
                    {
                        Modulus = Convert.FromBase64String(publicKey.Modulus),
                        Exponent = Convert.FromBase64String(publicKey.Exponent)
                    });
                    // Signature is checked over the decoded payload bytes with SHA-256 and PKCS#1
                    // v1.5 padding; a malformed key or signature that throws is also reported as
                    // SignatureInvalid.
                    if (!rsa.VerifyData(payloadData, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                    {
                        LogLicense(StringResources.cb06887924acfd9684115259de197c517(6891));
                        return SignatureInvalid;
                    }
                }
            }
            catch (Exception ex)
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(7029) + ex.Message);
                return SignatureInvalid;
            }

            string fingerprint, source;
            if (!WinSrvClient.MachineFingerprint.TryGet(out fingerprint, out source))
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(7080));
                return FingerprintUnavailable;
            }

            // Both the fingerprint and its source must match the SHA-256 hex stored in the
            // payload; ConstantTimeEquals is case-sensitive, so stored hashes must use the same
            // hex format Sha256Hex produces.
            if (!ConstantTimeEquals(ReadJsonField(payload, StringResources.cb06887924acfd9684115259de197c517(7212)), Sha256Hex(Encoding.UTF8.GetBytes(fingerprint))) ||
                !ConstantTimeEquals(ReadJsonField(payload, StringResources.cb06887924acfd9684115259de197c517(7217)), Sha256Hex(Encoding.UTF8.GetBytes(source))))
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(7222));
                return MachineMismatch;
            }

            // Only the part before the first comma is compared, trimmed and case-insensitively;
            // "Foo, v2" in the payload matches an expected "foo". An empty product argument skips
            // this check.
            if (!string.IsNullOrEmpty(product))
            {
                string actual = ReadJsonField(payload, StringResources.cb06887924acfd9684115259de197c517(7295)) ?? string.Empty;
                int comma = actual.IndexOf(',');
                if (comma >= 0) actual = actual.Substring(0, comma);
                string expected = product;
                comma = expected.IndexOf(',');
                if (comma >= 0) expected = expected.Substring(0, comma);
                if (!string.Equals(actual.Trim(), expected.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    LogLicense(StringResources.cb06887924acfd9684115259de197c517(7302) + actual + StringResources.cb06887924acfd9684115259de197c517(7331) + expected + StringResources.cb06887924acfd9684115259de197c517(7348));
                    return ProductNameMismatch;
                }
            }

            expiry = ReadJsonField(payload, StringResources.cb06887924acfd9684115259de197c517(7351));
            DateTime expiryDate;
            // An expiry that is missing or not in the exact format used for last-seen dates gives
            // InvalidFormat, and expiry keeps the raw text.
            if (!DateTime.TryParseExact(expiry, StringResources.cb06887924acfd9684115259de197c517(7358),
                CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryDate))
            {
                return InvalidFormat;
            }

            DateTime now_date = DateTime.UtcNow.Date;

            // A last-seen value of DateTime.MinValue means none is recorded, and the clock check
            // is skipped.
            DateTime lastSeen = ReadLastSeen(environment);
            if (lastSeen != DateTime.MinValue)
            {
                // Allows two days of drift: with lastSeen on the 10th, a current date of the 8th
                // passes, but the 7th is earlier than the 8th and gives ClockTampered.
                if (now_date < lastSeen.AddDays(-2))
                {
                    LogLicense(StringResources.cb06887924acfd9684115259de197c517(7379) + lastSeen.ToString(StringResources.cb06887924acfd9684115259de197c517(7358)) + StringResources.cb06887924acfd9684115259de197c517(144));
                    return ClockTampered;
                }
            }

            // Compares whole UTC dates with a strict greater-than, so the expiry day itself is
            // still valid and the key expires the day after.
            if (now_date > expiryDate)
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(7484) + expiry);
                return LicenseExpired;
            }
            return 0;
        }

        /// <summary>
        /// The environment name, once sanitized, becomes a subfolder; an empty result puts the
        /// license file directly in the root folder.
        /// </summary>
        private static string GetLicensePath(string environment)
        {
            string dir = GetLicenseDirectory();
            string subDir = SanitizeEnvironmentName(environment);
            if (subDir.Length > 0) dir = Path.Combine(dir, subDir);
            return Path.Combine(dir, StringResources.cb06887924acfd9684115259de197c517(7539));
        }

        private static string GetLicenseDirectory()
        {
            string baseDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Falls back to the per-user local data folder only when the machine-wide folder path
            // comes back empty.
            if (string.IsNullOrEmpty(baseDir)) baseDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(baseDir, StringResources.cb06887924acfd9684115259de197c517(953));
        }

        /// <summary>
        /// Replaces each character invalid in a file name with '_', trims spaces and dots, and caps
        /// the length at 100; "a/b" becomes "a_b", and null or whitespace gives an empty string.
        /// </summary>
        private static string SanitizeEnvironmentName(string environment)
        {
            if (string.IsNullOrWhiteSpace(environment)) return string.Empty;

            StringBuilder sb = new StringBuilder(environment.Length);
            char[] bad = Path.GetInvalidFileNameChars();
            string trimmed = environment.Trim();
            for (int i = 0; i < trimmed.Length; i++)
            {
                char c = trimmed[i];
                sb.Append(Array.IndexOf(bad, c) < 0 ? c : '_');
            }
            string clean = sb.ToString().Trim().Trim('.');
            return clean.Length <= 100 ? clean : clean.Substring(0, 100);
        }

        /// <summary>
        /// Makes sure the root folder exists and grants the built-in Users group Modify on it, then
        /// creates the environment subfolder, which inherits that rule through the container and
        /// object inherit flags.
        /// </summary>
        private static void EnsureLicenseDirectory(string directory)
        {
            string stdRoot = GetLicenseDirectory();
            if (!Directory.Exists(stdRoot))
            {
                try
                {
                    DirectoryInfo created = Directory.CreateDirectory(stdRoot, CreateSharedDirectorySecurity());
                }
                catch (Exception ex)
                {
                    LogLicense(StringResources.cb06887924acfd9684115259de197c517(7562) + stdRoot + StringResources.cb06887924acfd9684115259de197c517(7597) + ex.Message);
                    // If creating the folder with the access rule fails, the error is logged and
                    // the folder is created with default security; an exception here reaches
                    // SaveLicense.
                    DirectoryInfo fallback = Directory.CreateDirectory(stdRoot);
                }
            }
            else
            {
                // An existing root folder gets the same rule added, so a folder created earlier
                // without it is brought in line.
                GrantUsersModify(stdRoot);
            }
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        private static DirectorySecurity CreateSharedDirectorySecurity()
        {
            DirectorySecurity security = new DirectorySecurity();
            security.AddAccessRule(CreateUsersModifyRule());
            return security;
        }

        /// <summary>
        /// Modify with container and object inheritance lets members of the built-in Users group
        /// change files and subfolders under the root, not only the root itself.
        /// </summary>
        private static FileSystemAccessRule CreateUsersModifyRule()
        {
            return new FileSystemAccessRule(
                new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                FileSystemRights.Modify,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow);
        }

        private static void GrantUsersModify(string directoryPath)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(directoryPath);
                DirectorySecurity security = directory.GetAccessControl();
                bool changed;
                // The ACL is written back only when ModifyAccessRule reports a change; failures
                // are logged and never stop saving.
                security.ModifyAccessRule(AccessControlModification.Add, CreateUsersModifyRule(), out changed);
                if (changed)
                {
                    directory.SetAccessControl(security);
                }
            }
            catch (Exception ex)
            {
                LogLicense(StringResources.cb06887924acfd9684115259de197c517(7652) + directoryPath + StringResources.cb06887924acfd9684115259de197c517(7717) + ex.Message);
            }
        }

        /// <summary>
        /// The last-seen file sits next to the license file, named by appending a suffix to the
        /// license path.
        /// </summary>
        private static string GetLastSeenPath(string environment)
        {
            return GetLicensePath(environment) + StringResources.cb06887924acfd9684115259de197c517(7724);
        }

        private static void UpdateLastSeen(string environment)
        {
            try
            {
                DateTime today = DateTime.UtcNow.Date;
                DateTime prev = ReadLastSeen(environment);
                // A stored date later than today is left in place, so the recorded date never
                // moves backward and a clock set back keeps failing the check in VerifyKey.
                if (prev > today) return;

                File.WriteAllText(GetLastSeenPath(environment), today.ToString(StringResources.cb06887924acfd9684115259de197c517(7358), CultureInfo.InvariantCulture));
            }
            catch { }
        }

        /// <summary>
        /// Returns DateTime.MinValue when the file is missing, unreadable or not in the expected
        /// format, which disables the clock check.
        /// </summary>
        private static DateTime ReadLastSeen(string environment)
        {
            try
            {
                string path = GetLastSeenPath(environment);
                if (!File.Exists(path)) return DateTime.MinValue;

                DateTime d;
                if (DateTime.TryParseExact(File.ReadAllText(path).Trim(), StringResources.cb06887924acfd9684115259de197c517(7358), CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            }
            catch { }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Finds the first occurrence of a pattern built around the field name and reads the value
        /// after it. A quoted value runs to the next double quote; an unquoted one runs to the next
        /// ',' or '}' and is trimmed, so "123}" gives "123". A field that is absent or ends the
        /// text gives null.
        /// </summary>
        private static string ReadJsonField(string json, string name)
        {
            string pattern = StringResources.cb06887924acfd9684115259de197c517(7735) + name + StringResources.cb06887924acfd9684115259de197c517(7738);
            int start = json.IndexOf(pattern, StringComparison.Ordinal);
            if (start < 0) return null;
            start += pattern.Length;
            if (start >= json.Length) return null;

            if (json[start] == '"')
            {
                int end = json.IndexOf('"', start + 1);
                return end >= 0 ? json.Substring(start + 1, end - start - 1) : null;
            }

            int valueEnd = start;
            while (valueEnd < json.Length && json[valueEnd] != ',' && json[valueEnd] != '}') valueEnd++;
            return json.Substring(start, valueEnd - start).Trim();
        }

        /// <summary>
        /// Returns an empty string for null or empty input, so options always appear in the payload
        /// as strings.
        /// </summary>
        private static string CleanField(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                sb.Append(c == ',' || c == '\r' || c == '\n' || c == '\t' ? ' ' : c);
            }

            string clean = sb.ToString().Trim();
            return clean.Length <= 120 ? clean : clean.Substring(0, 120);
        }

        /// <summary>
        /// Quotes the value and backslash-escapes quotes and backslashes; control characters below
        /// space become spaces rather than escapes. Null maps to a fixed resource string instead.
        /// </summary>
        private static string JsonEscape(string value)
        {
            if (value == null) return StringResources.cb06887924acfd9684115259de197c517(7743);
            StringBuilder sb = new StringBuilder(value.Length + 2);
            sb.Append('"');
            foreach (char c in value)
            {
                if (c == '"' || c == '\\') { sb.Append('\\'); sb.Append(c); }
                else if (c < ' ') { sb.Append(' '); }
                else { sb.Append(c); }
            }
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Null on either side or a length difference returns false at once; otherwise every
        /// character pair is XORed and ORed together, so the loop runs the full length wherever the
        /// first difference is.
        /// </summary>
        private static bool ConstantTimeEquals(string left, string right)
        {
            if (left == null || right == null) return false;
            if (left.Length != right.Length) return false;
            int result = 0;
            for (int i = 0; i < left.Length; i++) result |= left[i] ^ right[i];
            return result == 0;
        }

        /// <summary>
        /// Produces one formatted entry per hash byte, 32 bytes in all, which the StringBuilder
        /// capacity of 64 sizes for two characters each.
        /// </summary>
        private static string Sha256Hex(byte[] data)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(data);
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash) sb.Append(b.ToString(StringResources.cb06887924acfd9684115259de197c517(5703), CultureInfo.InvariantCulture));
                return sb.ToString();
            }
        }

        /// <summary>
        /// Swaps '+' and '/' for '-' and '_' and drops '=' padding, so the text is safe in a file
        /// or URL.
        /// </summary>
        private static string Base64UrlEncode(byte[] data)
        {
            return Convert.ToBase64String(data).Replace('+', '-').Replace('/', '_').TrimEnd('=');
        }

        private static byte[] Base64UrlDecode(string value)
        {
            value = value.Replace('-', '+').Replace('_', '/');
            // Restores the dropped padding: a length with remainder 2 or 3 mod 4 is extended
            // before decoding, and remainder 0 is decoded as is.
            switch (value.Length % 4)
            {
                case 2: value += StringResources.cb06887924acfd9684115259de197c517(7748); break;
                case 3: value += StringResources.cb06887924acfd9684115259de197c517(7753); break;
                case 1: return null;
            }
            return Convert.FromBase64String(value);
        }

        private static long UnixTimeSeconds()
        {
            // The cast truncates, so fractions of a second are dropped.
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// Prefixes every license message and swallows logger failures, so logging can never change
        /// a check's result.
        /// </summary>
        private static void LogLicense(string message)
        {
            try { ErrorLogger.WriteLog(StringResources.cb06887924acfd9684115259de197c517(7756) + message); }
            catch { }
        }
    }
}
