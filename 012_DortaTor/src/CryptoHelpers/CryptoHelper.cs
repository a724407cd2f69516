namespace CryptoHelpers
{
    using System;
    using System.Security.Cryptography;
    using System.IO; 
    using System.Reflection;
    internal class CryptoHelper
    {

        private static uint[] md5SineTable;

        private static bool fipsOnly;

        private byte[] ivBytes;

        private static bool fipsChecked;

        private byte[] keyBytes;

        private static byte[] resourceData;

        static CryptoHelper() {
            md5SineTable = new uint[] {
                3614090360u, 3905402710u, 606105819u, 3250441966u, 4118548399u, 1200080426u, 2821735955u, 4249261313u,
                1770035416u, 2336552879u, 4294925233u, 2304563134u, 1804603682u, 4254626195u, 2792965006u, 1236535329u,
                4129170786u, 3225465664u, 643717713u, 3921069994u, 3593408605u, 38016083u, 3634488961u, 3889429448u,
                568446438u, 3275163606u, 4107603335u, 1163531501u, 2850285829u, 4243563512u, 1735328473u, 2368359562u,
                4294588738u, 2272392833u, 1839030562u, 4259657740u, 2763975236u, 1272893353u, 4139469664u, 3200236656u,
                681279174u, 3936430074u, 3572445317u, 76029189u, 3654602809u, 3873151461u, 530742520u, 3299628645u,
                4096336452u, 1126891415u, 2878612391u, 4237533241u, 1700485571u, 2399980690u, 4293915773u, 2240044497u,
                1873313359u, 4264355552u, 2734768916u, 1309151649u, 4149444226u, 3174756917u, 718787259u, 3951481745u
            };
            fipsChecked = false;
            fipsOnly = false;
            resourceData = new byte[0];
            try {
                RSACryptoServiceProvider.UseMachineKeyStore = true;
            } catch {
            }
        }


        internal CryptoHelper() {
        }


        internal static byte[] ComputeMd5(byte[] data) {
            uint[] words = new uint[16];
            byte[] msgBits;
            uint msgBitsLength, bufferAa, bufferBb, bufferCc, bufferDd;
            byte[] result;
            uint numBits = (uint)((448 - ((data.Length * 8) % 512) + 512) % 512);

            if (numBits == 0) {
                numBits = 512;
            }

            ulong messageLengthBits;

            uint numBytes = (uint)(data.Length + (numBits / 8) + 8);

            messageLengthBits = (ulong)data.Length * 8;

            msgBits = new byte[numBytes];

            for (int i = 0; i < data.Length; i++) {
                msgBits[i] = data[i];
            }

            msgBits[data.Length] |= 128;

            for (int i = 8; i > 0; i--) {
                msgBits[numBytes - i] = (byte)((messageLengthBits >> ((8 - i) * 8)) & 0x00000000000000FF);
            }

            msgBitsLength = (uint)msgBits.Length * 8 / 32;

            bufferAa = 0x67452301;
            bufferBb = 0xefcdab89;
            bufferCc = 0x98badcfe;
            bufferDd = 0x10325476;

            for (uint i = 0; i < msgBitsLength / 16; i++) {
                uint wordOffset = i << 6;

                for (uint j = 0; j < 16 << 2; j += 4) {
                    words[j >> 2] = ((uint)(msgBits[wordOffset + j + 3]) << 24) | ((uint)(msgBits[wordOffset + j + 2]) << 16) | ((uint)(msgBits[wordOffset + j + 1]) << 8) | (msgBits[wordOffset + j]);
                }

                uint backupA = bufferAa;

                uint backupB = bufferBb;

                uint backupC = bufferCc;

                uint backupD = bufferDd;

                RoundF(ref bufferAa, bufferBb, bufferCc, bufferDd, 0, 7, 1, words);
                RoundF(ref bufferDd, bufferAa, bufferBb, bufferCc, 1, 12, 2, words);
                RoundF(ref bufferCc, bufferDd, bufferAa, bufferBb, 2, 17, 3, words);
                RoundF(ref bufferBb, bufferCc, bufferDd, bufferAa, 3, 22, 4, words);
                RoundF(ref bufferAa, bufferBb, bufferCc, bufferDd, 4, 7, 5, words);
                RoundF(ref bufferDd, bufferAa, bufferBb, bufferCc, 5, 12, 6, words);
                RoundF(ref bufferCc, bufferDd, bufferAa, bufferBb, 6, 17, 7, words);
                RoundF(ref bufferBb, bufferCc, bufferDd, bufferAa, 7, 22, 8, words);
                RoundF(ref bufferAa, bufferBb, bufferCc, bufferDd, 8, 7, 9, words);
                RoundF(ref bufferDd, bufferAa, bufferBb, bufferCc, 9, 12, 10, words);
                RoundF(ref bufferCc, bufferDd, bufferAa, bufferBb, 10, 17, 11, words);
                RoundF(ref bufferBb, bufferCc, bufferDd, bufferAa, 11, 22, 12, words);
                RoundF(ref bufferAa, bufferBb, bufferCc, bufferDd, 12, 7, 13, words);
                RoundF(ref bufferDd, bufferAa, bufferBb, bufferCc, 13, 12, 14, words);
                RoundF(ref bufferCc, bufferDd, bufferAa, bufferBb, 14, 17, 15, words);
                RoundF(ref bufferBb, bufferCc, bufferDd, bufferAa, 15, 22, 16, words);

                RoundG(ref bufferAa, bufferBb, bufferCc, bufferDd, 1, 5, 17, words);
                RoundG(ref bufferDd, bufferAa, bufferBb, bufferCc, 6, 9, 18, words);
                RoundG(ref bufferCc, bufferDd, bufferAa, bufferBb, 11, 14, 19, words);
                RoundG(ref bufferBb, bufferCc, bufferDd, bufferAa, 0, 20, 20, words);
                RoundG(ref bufferAa, bufferBb, bufferCc, bufferDd, 5, 5, 21, words);
                RoundG(ref bufferDd, bufferAa, bufferBb, bufferCc, 10, 9, 22, words);
                RoundG(ref bufferCc, bufferDd, bufferAa, bufferBb, 15, 14, 23, words);
                RoundG(ref bufferBb, bufferCc, bufferDd, bufferAa, 4, 20, 24, words);
                RoundG(ref bufferAa, bufferBb, bufferCc, bufferDd, 9, 5, 25, words);
                RoundG(ref bufferDd, bufferAa, bufferBb, bufferCc, 14, 9, 26, words);
                RoundG(ref bufferCc, bufferDd, bufferAa, bufferBb, 3, 14, 27, words);
                RoundG(ref bufferBb, bufferCc, bufferDd, bufferAa, 8, 20, 28, words);
                RoundG(ref bufferAa, bufferBb, bufferCc, bufferDd, 13, 5, 29, words);
                RoundG(ref bufferDd, bufferAa, bufferBb, bufferCc, 2, 9, 30, words);
                RoundG(ref bufferCc, bufferDd, bufferAa, bufferBb, 7, 14, 31, words);
                RoundG(ref bufferBb, bufferCc, bufferDd, bufferAa, 12, 20, 32, words);

                RoundH(ref bufferAa, bufferBb, bufferCc, bufferDd, 5, 4, 33, words);
                RoundH(ref bufferDd, bufferAa, bufferBb, bufferCc, 8, 11, 34, words);
                RoundH(ref bufferCc, bufferDd, bufferAa, bufferBb, 11, 16, 35, words);
                RoundH(ref bufferBb, bufferCc, bufferDd, bufferAa, 14, 23, 36, words);
                RoundH(ref bufferAa, bufferBb, bufferCc, bufferDd, 1, 4, 37, words);
                RoundH(ref bufferDd, bufferAa, bufferBb, bufferCc, 4, 11, 38, words);
                RoundH(ref bufferCc, bufferDd, bufferAa, bufferBb, 7, 16, 39, words);
                RoundH(ref bufferBb, bufferCc, bufferDd, bufferAa, 10, 23, 40, words);
                RoundH(ref bufferAa, bufferBb, bufferCc, bufferDd, 13, 4, 41, words);
                RoundH(ref bufferDd, bufferAa, bufferBb, bufferCc, 0, 11, 42, words);
                RoundH(ref bufferCc, bufferDd, bufferAa, bufferBb, 3, 16, 43, words);
                RoundH(ref bufferBb, bufferCc, bufferDd, bufferAa, 6, 23, 44, words);
                RoundH(ref bufferAa, bufferBb, bufferCc, bufferDd, 9, 4, 45, words);
                RoundH(ref bufferDd, bufferAa, bufferBb, bufferCc, 12, 11, 46, words);
                RoundH(ref bufferCc, bufferDd, bufferAa, bufferBb, 15, 16, 47, words);
                RoundH(ref bufferBb, bufferCc, bufferDd, bufferAa, 2, 23, 48, words);

                RoundI(ref bufferAa, bufferBb, bufferCc, bufferDd, 0, 6, 49, words);
                RoundI(ref bufferDd, bufferAa, bufferBb, bufferCc, 7, 10, 50, words);
                RoundI(ref bufferCc, bufferDd, bufferAa, bufferBb, 14, 15, 51, words);
                RoundI(ref bufferBb, bufferCc, bufferDd, bufferAa, 5, 21, 52, words);
                RoundI(ref bufferAa, bufferBb, bufferCc, bufferDd, 12, 6, 53, words);
                RoundI(ref bufferDd, bufferAa, bufferBb, bufferCc, 3, 10, 54, words);
                RoundI(ref bufferCc, bufferDd, bufferAa, bufferBb, 10, 15, 55, words);
                RoundI(ref bufferBb, bufferCc, bufferDd, bufferAa, 1, 21, 56, words);
                RoundI(ref bufferAa, bufferBb, bufferCc, bufferDd, 8, 6, 57, words);
                RoundI(ref bufferDd, bufferAa, bufferBb, bufferCc, 15, 10, 58, words);
                RoundI(ref bufferCc, bufferDd, bufferAa, bufferBb, 6, 15, 59, words);
                RoundI(ref bufferBb, bufferCc, bufferDd, bufferAa, 13, 21, 60, words);
                RoundI(ref bufferAa, bufferBb, bufferCc, bufferDd, 4, 6, 61, words);
                RoundI(ref bufferDd, bufferAa, bufferBb, bufferCc, 11, 10, 62, words);
                RoundI(ref bufferCc, bufferDd, bufferAa, bufferBb, 2, 15, 63, words);
                RoundI(ref bufferBb, bufferCc, bufferDd, bufferAa, 9, 21, 64, words);

                bufferAa += backupA;

                bufferBb += backupB;

                bufferCc += backupC;

                bufferDd += backupD;
            }

            result = new byte[16];

            Array.Copy(BitConverter.GetBytes(bufferAa), 0, result, 0, 4);

            Array.Copy(BitConverter.GetBytes(bufferBb), 0, result, 4, 4);

            Array.Copy(BitConverter.GetBytes(bufferCc), 0, result, 8, 4);

            Array.Copy(BitConverter.GetBytes(bufferDd), 0, result, 12, 4);

            return result;
        }


        private static void RoundF(ref uint a, uint b, uint c, uint d, uint k,
            ushort s, uint i, uint[] x) {

            a = b + RotateLeft(a + ((b & c) | ((~b) & d)) + x[k] + md5SineTable[i - 1], s);
        }

        private static void RoundG(ref uint a, uint b, uint c, uint d, uint k,
            ushort s, uint i, uint[] x) {

            a = b + RotateLeft(a + ((b & d) | (c & (~d))) + x[k] + md5SineTable[i - 1], s);
        }

        private static void RoundH(ref uint a, uint b, uint c, uint d, uint k,
            ushort s, uint i, uint[] x) {

            a = b + RotateLeft(a + (b ^ c ^ d) + x[k] + md5SineTable[i - 1], s);
        }

        private static void RoundI(ref uint a, uint b, uint c, uint d, uint k,
            ushort s, uint i, uint[] x) {

            a = b + RotateLeft(a + ((c) ^ (b | (~d))) + x[k] + md5SineTable[i - 1], s);
        }

        private static uint RotateLeft(uint value, ushort bits) {
            return (((value) >> (32 - (bits))) | ((value) << (bits)));
        }


        internal static byte[] HashBytes(byte[] data) {

            if (!IsFipsEnabled()) 
            {
                return new MD5CryptoServiceProvider().ComputeHash(data);
            }

            return ComputeMd5(data);
        }

       
        internal static bool IsFipsEnabled() {

            if (!fipsChecked)
            {
                LoadFipsSetting();
                fipsChecked = true;
            }

            return fipsOnly;
        }

        internal byte[] GetFillerBytesA() {
            "{11111-22222-50001-00001}".Length.ToString();
            return new byte[] {
                (byte)1,
                (byte)2
            };
        }


        internal byte[] GetFillerBytesB() {
            "{11111-22222-50001-00002}".Length.ToString();
            return new byte[] {
                (byte)1,
                (byte)2
            };
        }

        internal static void NoOpInit() {
        }


        internal static void LoadFipsSetting() {
            try {
                fipsOnly = CryptoConfig.AllowOnlyFipsAlgorithms;

            } catch {
            }
        }

        internal static SymmetricAlgorithm CreateSymmetricAlgorithm() {
            SymmetricAlgorithm algorithm = null;

            if (IsFipsEnabled())
            {
                algorithm = new AesCryptoServiceProvider();
            }
            else
            {
                try
                {
                    algorithm = new RijndaelManaged();
                }
                catch
                {
                    algorithm = new AesCryptoServiceProvider();
                }
            }

            return algorithm;
        }

        internal static Object GetAssemblyLocation(Object assembly) {
            Type assemblyType;
            try 
            {
                if (File.Exists(((Assembly)assembly).Location)) {
                    return ((Assembly)assembly).Location;
                }
            } catch {
            }

            try 
            {
                if (File.Exists(((Assembly)assembly).GetName().CodeBase.ToString().Replace("file:///", ""))) {
                    return ((Assembly)assembly).GetName().CodeBase.ToString().Replace("file:///", "");
                }
            } catch {}

            try 
            {
                assemblyType = assembly.GetType();

                if (File.Exists(assemblyType.GetProperty("Location").GetValue(assembly, new object[] { }).ToString()))
                {
                    return assemblyType.GetProperty("Location").GetValue(assembly, new object[] { }).ToString();
                }
            } catch {
            }
            return "";
        }


        internal byte[] GetFillerBytesE() {
            int a = "{11111-22222-30001-00001}".Length;
            return new byte[2] { 1,2 };
        }

        internal byte[] GetFillerBytesF() {
            int a = "{11111-22222-30001-00002}".Length;
            return new byte[2] { 1, 2 };
        }

        [MetadataAttribute(typeof(MetadataAttribute.TypeHolder<object>[]))]
        internal static string LoadResourceString(int offset) {
            if (resourceData.Length == 0) {
                using (BinaryReader reader = new BinaryReader(System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(CryptoHelper)).Assembly.GetManifestResourceStream("jmlLJ4OimuH4fSKZhE.p7GV5u0Z5YPbwqRpaX"))) {
                    reader.BaseStream.Position = 0;

                    byte[] encrypted = reader.ReadBytes((int)(reader.BaseStream.Length));

                    byte[] resourceKey = new byte[32];

                    byte[] resourceIv = new byte[16];

                    resourceData = new CryptoHelper(resourceKey, resourceIv).Decrypt(encrypted);
                }
            }

            int length = BitConverter.ToInt32(resourceData, offset);
            try {
                byte[] buffer = new byte[length];
                Array.Copy(resourceData, offset + 4, buffer, 0, length);
                return System.Text.Encoding.Unicode.GetString(buffer, 0, buffer.Length);
            } catch {
                return "";
            }
        }

        private CryptoHelper(byte[] key, byte[] iv) {

            this.keyBytes = key;

            this.ivBytes = iv;
        }


        private byte[] Decrypt(byte[] data) {
            if (data.Length == 0) 
                return (new byte[0]);

            uint keyStream = 0, keyWord, dataWord, outputWord;

            int remainder = data.Length % 4, wordCount = data.Length / 4;

            var output = new byte[data.Length];
 
            int keyWordCount = this.keyBytes.Length / 4;

            if (remainder > 0) wordCount++;

            uint byteOffset = 0;

            for (int i = 0; i < wordCount; i++) {
 
                int keyIndex;

                int outputIndex;
 
                keyIndex = i % keyWordCount;

                outputIndex = i * 4;

                byteOffset = (uint)keyIndex * 4; 

                keyWord = (((uint)this.keyBytes[byteOffset + 3]) << 24)| (((uint)this.keyBytes[byteOffset + 2]) << 16)|(((uint)this.keyBytes[byteOffset + 1]) << 8) | ((uint)this.keyBytes[byteOffset]);


                if (i == (wordCount - 1) && remainder > 0) 
                {

                    dataWord = 0;

                    uint mask = 0xff;

                    int shift = 0;

                    for (uint j = 0; j < remainder; j++)
                    {

                        if (j > 0) {
                            dataWord <<= 8;
                        }


                        dataWord |= data[data.Length - ((int)(1 + j))];
                    }

                    keyStream += keyWord;

                    keyStream += this.MixKeyStream(keyStream);

                    uint lastWord = keyStream ^ dataWord;

                    for (uint j = 0; j < remainder; j++)
                    {

                        if (j > 0)
                        {
                            mask <<= 8;
                            shift += 8;
                        }


                        output[outputIndex + j] = (byte)((lastWord & mask) >> shift);
                    }


                } else 
                {

                    byteOffset = (uint)outputIndex;

                    dataWord = (((uint)data[byteOffset + 3]) << 24) | (((uint)data[byteOffset + 2]) << 16) | (((uint)data[byteOffset + 1]) << 8) | ((uint)data[byteOffset]);

                    keyStream += keyWord;

                    keyStream += this.MixKeyStream(keyStream);

                    outputWord = keyStream ^ dataWord;

                    output[outputIndex] = (byte)(outputWord & 0xff);

                    output[outputIndex + 1] = (byte)((outputWord & 0xff00) >> 8);

                    output[outputIndex + 2] = (byte)((outputWord & 0xff0000) >> 16);

                    output[outputIndex + 3] = (byte)((outputWord & 0xff000000) >> 24);
                }
            }

            return output;
        }


        private uint MixKeyStream(uint value) {
            uint m = value, n = 973202305u;
            uint o = 1582787682u; uint p = 1577548636u, q = 332884210u; ulong r = p * 1313243236u; 


            r |= 1; o = (uint)((o * o) % r);

            n = (uint)(18446744073207225482ul - o);

            ulong t = o * 183835789u; 
            
            t |= 1;

            p = (uint)((p * p) % t);

            uint u = ((q >> 6) | (q << 26)) ^ o; uint lowNibbles = u & 0x0f0f0f0f;

            q = ((u & 0xf0f0f0f0) >> 4) | (lowNibbles << 4); m ^= m << 3; m += n; m ^= m << 11; m += p; m ^= m >> 27; m += q;

            m = ((n << 11) - o ^ p) - m;

            return m;
        }

        [MetadataAttribute(typeof(MetadataAttribute.TypeHolder<object>[]))]
        internal static string DecodeBase64String(string text) {
            "{11111-22222-50001-00000}".Trim();

            byte[] bytes = Convert.FromBase64String(text);


            return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }

        internal static bool AlwaysTrue() {
            return true;
        }

        internal static object GetNullObject() {
            return null;
        }

        internal class BinaryStreamReader {

            private BinaryReader reader;

            public BinaryStreamReader(Stream stream) 
            {
                reader = new BinaryReader(stream);
            }


            internal Stream BaseStream() {
                return reader.BaseStream;
            }


            internal byte[] ReadBytes(int count) {

                return reader.ReadBytes(count);
            }


            internal int ReadInto(byte[] buffer, int index, int count) {

                return reader.Read(buffer, index, count);
            }


            internal int ReadInt() {

                return reader.ReadInt32();
            }


            internal void CloseReader() {
                reader.Close();
            }
        }

        internal class StringEncryptor {

            internal static string EncryptString(string text, string password) {


                byte[] plainBytes = System.Text.Encoding.Unicode.GetBytes(text);
                byte[] key = new byte[32];

                byte[] iv = HashBytes(System.Text.Encoding.Unicode.GetBytes(password));
                MemoryStream output = new MemoryStream();
                SymmetricAlgorithm algorithm = CreateSymmetricAlgorithm();

                algorithm.Key = key;
                algorithm.IV = iv;
                CryptoStream cryptoStream = new CryptoStream(output, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                cryptoStream.Close();

                return Convert.ToBase64String(output.ToArray());
            }

        }

        internal class MetadataAttribute : Attribute {
            [MetadataAttribute(typeof(MetadataAttribute.TypeHolder<object>[]))]
            public MetadataAttribute(Object value) {
            }

            internal class TypeHolder<T> {
                public TypeHolder() {
                    App.Startup.StartupHelper.Initialize();
                }
            }
        }
    }
}
