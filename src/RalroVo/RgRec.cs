/*
 * Holds a registration record (user name, serial and its signature) saved as JSON, and checks
 * serial keys through headers, string scrambles and an RSA signature. Construction picks a
 * per-install folder under local application data, builds the key header strings from byte tables
 * and decrypts the success code trueRes. intNullMe verifies SNSignature over the key with pbKey
 * and matches the key's header against the XOR-masked headers. It then unscrambles the body with
 * mirrorX and exchangeX and recomputes its tail from its first six characters through createSX and
 * CreateSAX. Only a full match yields trueRes; any other outcome returns -1.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Media;

namespace RalroVo
{
    public class RgRec
    {
        /// <summary>
        /// Header length shared by GetLType, intNullMe and intNullMeOld; it is set from the first
        /// byte table, which has seven entries.
        /// </summary>
        int hdrLen;
        
        /// <summary>
        /// Header strings built in the constructor; a key's first hdrLen characters must equal one
        /// of them after XOR with kx through VCryptfS.
        /// </summary>
        string sglH = "";
        string sglHP = "";
        string sglHB = "";
        /// <summary>
        /// XOR key applied to the header strings before they are compared with a key's prefix.
        /// </summary>
        [JsonIgnore]
        public string kx = "kld325kjdg";

        [JsonIgnore]
        public string kx2 = "dghsktj43f";
        /// <summary>
        /// Filled in the constructor from their own byte tables, one character per byte.
        /// </summary>
        [JsonIgnore]
        public string SglhU = "";

        [JsonIgnore]
        public string SglhP = "";

        [JsonIgnore]
        public string SglhB = "";

        /// <summary>
        /// Returned by intNullMe and intNullMeOld when a key passes every check; the constructor
        /// replaces it with the decrypted trueResStr.
        /// </summary>
        [JsonIgnore]
        public int trueRes = 74;

        /// <summary>
        /// RSA public key in .NET XML form, imported by VerifySignature and intNullMe to check
        /// SHA-1 based signatures over the key text.
        /// </summary>
        [JsonIgnore]
        public string pbKey = "<RSAKeyValue><Modulus>otqJHzUa1I4/EN6wKCdyk+RSnS+HJq0qITyQxA7dpqSyT/y8m7Epqsa8WJhC0UtUsPsLuCVL6wDB85GpV92StG5kwIk51JnPv2jxv5so9maAbvAAqddTq7gxkkCeNCJCcDWMO8Lh6Wn/xH/H6CMiQkY19Y7fXOH8RKavpzNsqxpqgTO/OXYm1g6Q3WzK358gMYjIWcNovRKUFmbyyYbtuslmZoTPDi1voe4EYys2mIGIDx9y9BDOSiEPMmXjDIqnfYam9q8txDlLckkAmKJHZQU4DpfqczW0PBpt4GTZ3qvvbH4JpHTgWDtZO3XOSj7uJUgYwSwfZ8/et1qAPjmpxw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        
        /// <summary>
        /// RSA public key in XML form that DecryptStr loads to recover plaintext from base64
        /// strings such as trueResStr.
        /// </summary>
        [JsonIgnore]
        public string dKey = "<RSAKeyValue><Modulus>vjkrKSYhX7enrTA0VTIh/LBu4fBsx5EjpntC9r8QRdu+SRPlQ9JagNb8LCenVCc9huKuFYSudxXsYRC5WwWvbLDj6C75JrehXo2wW/wwmkVsUQFDg34/2+3Y2bZfQz77sP0P6nz0QlYkX05e9vJ0AKSJ3c3xkd6PrKdgqU/Tkls=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        [JsonIgnore]
        public string bsAddr = "PJ/RQr7zYAggDwRpvcXHCEsQ5fb/PIq+4Q3YtjxeHwDZlxYQJz8X2LX0QUaJiqvP3zIG5JMUnSA4zUIRyhMIZrVDs2xeyu/lTd9yQ0701EysL5VnetE1MtmSYGl5FRzcRqVR+ZAHK7AjvovihXaG7nKMX7PYY7/PHyUO8UAkva0=";
        [JsonIgnore]
        public string byAddr = "hTfko/EewGtrNbp6DNHT959Ph4asQqOefTspW1b1hoIWJLvaIbS1Bk6kkMPR906T7Q5q0p72AuoZIeGV/4DR+OR2nzAF7O3/4KTxYPiOEY0EqAvGdjP7MXYicCRGVJfaR8mvbchGJZtSI0bRSBC5HrROonENmzYBC/5IJCewZQ==";

        [JsonIgnore]
        public string ctAddr = "LollZWIimaYvP5xOfsosL4HpeE0X5ngD1TzebtvyQ49gQvGyPbUMXul3M7pa378tB1RInjSOvgeBALLGSD/v5EYw/Xhr+kySLynAfQpCVAnnQU+BmE6dAyEo+U3KVe8iBoNiGQHnwoB13oaoz6bSLpaJzaBMyxBYsJqN0xOVqoI=";

        [JsonIgnore]
        public string ApNm = "TcNY9UL3hQvKavxSv0F7QVcnhUfbj3/n0H+arfP2SGz6XHwGwqeTZPdpJ6bZ3bASQlY9PvUr82qm0U8AGpSJE3dWRxra4tQN6wEjwltwUIKXAdMLrudw8CePg8GGSnRnI81wAqmybf4/vRNpsk6PM2ZmJBkxL6g0PiiAjdBzj8A=";

        [JsonIgnore]
        public string upAddr = "KYkK1Q+vXXCpkLXYWuiZJhBZR9IX16JaSxTqAQ1YGqA8j6qW8/V1behTq1fMkQfSrXlUG97IK2ntDmdME1Ftrjuf5opkgoXf62c2engWwQ4TgoGBeUb/vM+RmL4NtK5LrV2J2jVYfOGGvdRYM83FPDljAUyJqZ3pQS6ihp1thRY=";
        [JsonIgnore]
        public string dlUpAddr = "TEOEm33NOetjjG6bRleOoZfYcw2G1SrFkgnv2hK4qV9TbzMRCqF0wcR5n2tTKk4/x4osc3gs1gzwWF1j0+dU9G6OTFKVinLRq/2PsXktaOdY2FhKYqEvrSgb2QyB7ZDFFFZi07orgdBSfF9dX7RL89W6s5Cc8qT6E5d5j6qQHzg=";

        [JsonIgnore]
        public string dfAddr = "DjyYHlGadWdeDMOosbrhZLlhsGjwiadMEMfcGoRWMB3p8OE85wayiL8JvnLy/sXNWZtzHjO1+0CtB2a+1Zx6qVFgezJ7GgmaDSZ+k6rI1N3zt6fh5syJ5eq3oBRKx+/pN+jyOXr3YMJRQ4QJMod/t186s+bGCYvHOmkhy4mEbrw=";
        [JsonIgnore]
        public string fbAddr = "GjuZIf0kpsDfp3PSNTWDWdGdmyYExEXetQM8ujVeYg7N1SXRdmkC42YWWlpeMcQOlvbmIvmLE2P2gCIB4NKSeEu8a8Z/wjIgHl+kWtolJdvcVWH/RDa17i8dJgpEJBmYWGfDZFv/mCUcCcTINoqWheBVrjT4DuL5VlBDCgc71dM=";
        [JsonIgnore]
        public string dfbAddr = "uTi5jktPkv8f3VpWXyfsz5FGmP418KCS2h7tjeLLrIALz+4ZQMcJ+2ViERTKUqIMpOQnt6Ihmpug9fAYaT4EMjDMCCx5QLqvcbHz6yGQrm1hEanimRShAdnZZ2A/YVXwIEgM5QL++4JmxcyzhRpFxR8qqjH14J2AW1y8Zm90ZY8=";

        [JsonIgnore]
        public string cAddr = "bYNU3EQCk90d+NjxqZuOm9CtrAxaO2nmpJGP9uh133wSaSVC9tp3e7FdNRjH2ha4xOZzeIJvOKbN4dmwSGsmn2taQLFcUXS+n5nc/5KDqq5CtFPJ6tRR66JUfl6IqS+Mb+Ous2PZ0mQV8ZgdBbuwiMtpp6Dkp9ck62tW4RxIaYQ=";

        [JsonIgnore]
        public string cmAddr = "Yi1S1JEq1MQawOC9zkrRxj9Me31ieR1nd47624knTjtuky/CVViyZEGNAXpBS0sI7DD79etBX3xlfiKYzTjnqty6f3bIK+BiaFpuLYuMBnOUGbfi9xROGkZH5fo5dcXcn/w9yep/LMogb4UjVxIWmg4bnkr6tCXmi610BjIYA+Q=";

        [JsonIgnore]
        public string vAddr = "RRColcb9JNtfXCJ0EFSmjTvMRxSCjMTmxi+nU+L/jEw4d/TDvMpjoXhUWRREXRbbieEvz0/V4R3oHWZXFdmOWAI+Xz3a8/BDWv5WVQjud7ySbc89T2BFtaAXMGasTwXowiJKm6LO7WEjFBOnodhT9Wg4XO7QqEPFgLyY8uEinN8=";

        [JsonIgnore]
        public string vfAddr = "Nizuq/GlABylddl0USyd5Jj3t1Bk1rwMtxtT6r0Q6LXIYTq9IRWEaG0aM9eSAUbV8WbRetqrN/gzfe4ekiKZiLbYHnbAP38tuXU52qWj6hjGQC8U/bzw9CbWctlqaI+Yac+TG43IumyLOeXkaCvY0COGSgD/OH2DsYClpylKvVY=";

        [JsonIgnore]
        public string vfmAddr = "kVIYElQRMEsUKHuDGfSVzqbVCB/xcfaw19pBn28UOAi1izHFB+PKiMQ+ytI0N3A23dAvwO9QWJYmsFQpdDKeD3+O3VlCojd6WHTAdNfjI3qooxBbZpDUXI5Ow+uO85AI37oTi5S7z8M1u1vvdZ5PapGu2Efvy8FTII+24bPQG+g=";

        [JsonIgnore]
        public string chAddr = "A+YmQSU2qS8KRGEHFDiDyHZO/pQz14bMIPimmoJvwS5xSM6HiiJJkxnJZHLMOiWcTWjQ/VR0iR55NKk6xorLhjW2n7CqpKuKty7zXb06VUnbF0LLzG5u3cyLdZbDWdh2rU9PKdNLYXMB40vNixqB6sN9lRESyw1gTdE3e7NB9ws=";

        [JsonIgnore]
        public string rfAddr = "Dtaq9qQuWTJhrHbiwnXm7lGfgSAdTwlsh6gM+bjnFdpYpiGVpmyCWwW9zAy+jq7OPXQpKdEtKAzf5H0qp/PbKYD9HAM1gWzfAfWXem5Ib507wAyU+TTewJQ7e0Wrh8vOHLtUHk6g3UeSTcVDZ98yelbUZ0BqNdAaJW4Og9PYN8o=";

        [JsonIgnore]
        public string poAddr = "dl87tJPFFeA5d7j1RZcM7tmCax2QtH9d4yzyCgEFbxpSGyy7IhWyakxkYBJCOGizOBVZtwnph53733U3IYXZiAJXAbSTjMTEA/hVfRmpGlG8LhSTZe0zU1nZ7djuTxuNiTU6y+uafGFb4aBh5y7n3dEzrVU0MdTEtoV/17rkdac=";

        [JsonIgnore]
        public string exAddr = "e12w8PWypXZuFhD8s+kCm/s2Nf7IaaNgphznPJYkU9nTRE/fi5KPHHG1vzpJ7+2gWdKakjqV8d0Ml2lEkcDaU0LDK6EFR6nK4dbvHqdqSYAREsTXD7znIdmEHZC6byIPMgS2/G0YGA82q7F4NvUcf3DXkDnJihiU3ibLsbFlH5E=";

        [JsonIgnore]
        public string nmPAddr = "fpvSPuUo/N8E5CDfLVyzHOeqeGweuBJ3+6FSaczNa/Z/EAgAHjcVKYKtN9jMXsppK26p/gnPWSD0iqThgA9QtzNuB/cUQn2ZpmP+IcwVyRQ+DnSencgJrQ35JvGcRG/zPHWco8pRJUTUCereejOhuXH7pz/0p0DxpiKGWG4psnE=";

        [JsonIgnore]
        public string trueResStr = "TKtpLo4CzkNdg/T19YvbT23D8CncMMU+PVzLmBt6LDuQFx5o9uEsg7EgOpfMMugg6TQ2druLqksFfLRoUdwR/cHlXlSsCsPz5r0n12fXrmmIfMLKMtbQOAN6iiglKpvnkWoitJW3UZfQ3MnFs0aARouFptqUeqpSr4JNLlhkrX0=";

        [JsonIgnore]
        public string ntAddr1 = "Myidw+/IxVRClmRtii3WHrObXa7gU5XraqcvGk8WcJBNY76qSA6n3aR04kDU/3FeW9p6TVCu63vxVrVjiU3VwIxzpmvZLkuCBV0F9u64pHtFdXPvuFWDKt9tPDnSegNcvK+mkCyioS9czkdbIqT+G0NKnCymCxycqtPZi4IUgng=";
        [JsonIgnore]
        public string ntAddr2 = "AvkxMyGpT/sSqW4w+T5UC94c1jVBfgcNJUXeRpv1nQsFFrpMGzjFsnlEBDJZWM3lNaRWX15xk/vMImmCs9eLMY9FAIztcnrPlBLAKoAcSQX0euy18tqbkGWuWcaLzs8VgMTaZSlpOZBGHVFLVU3WvMipOPTIQZLwOhEOm3suKhk=";
        [JsonIgnore]
        public string ntAddr3 = "QuIqE/umBhaSZajy426mpvXN/L4dk1c2gXS9sKDwG9l9MiSxrN/Sd6FYDIXdnBHeS7OB+HpEuR24yBwmAgNwORo/ZoTC/5K2YFCJJ26342PwUPhaXVH0VhZNgLXFzEBKCH3TZeHSY0ng3PLZHD41d1wqacbuhWaaljPE8qRr/8Q=";
        [JsonIgnore]
        public string ntAddr4 = "QBThhVciXyd4Se0MpYMJojs25lgAVdTAQ/9Hv581QQsrfuAbBW+vrH4q4z2BT564H3TyUdErOmJCTNRYvuisDQaoBgPHbNfLrpy3vT/h5m5VmiYh5z8py4R+P6rISw6nUOUIv2p1enDXNQFkTZR1pCsnqppw9IhPHx8Tmbq5G/g=";
        [JsonIgnore]
        public string ntAddr5 = "Sr2O0uS3Wpnn8eb7Rqmo3TafDcTIzq81H2vfYstJOUtOOOtJlEg5NDZq7XyU5bM58RVwVxXU6uhT1/9f/6/GUv3E8kDubSu3oxOiSxIbbdiz4xnXWnimPobPaKW37peuUXGovTkR+oHVfgM8ZeVw2ut9dubWeFa/6XwYytzvg5I=";

        [JsonIgnore]
        public string manAddr1 = "X1lARwDHBV4j95ITsS5JueW0YQTxBh44WrsoSVs+mgORr0EoEqICFcsoXCVvQHqggCrhMNR8uL05NqRWHGZIYiNy8ZJOUYcSng5peIbJbT1n0qHtyik4UXhD6rvgQD6cmsRTIei4Q8dOAaoMPU9v8Nhv38vvsNuF3qJuyEtSPSU=";
        [JsonIgnore]
        public string manAddr2 = "WY8Ekd1SmKaqkvNAiUZ2O1MWfg7xLbw8mYWUI6DxmosSsfW/nJuf0Qf5yDcc6vUnnsPRiocG4Encf/W5b6xDnEXS/8U1GbHTiik+ZoOF1qWtW3aERUNY/ldSSed7QHaJaiwunvwPKRCPfkprnQ4r+Hajoj2KHy/lOy9QWM9nZsg=";

        /// <summary>
        /// When folder is given, datasc.dat in it names the data directory; if that file is
        /// missing, a fresh GUID becomes a directory name under local application data. A newly
        /// created directory has its full path written back to datasc.dat. Path.Combine returns its
        /// second argument when that argument is rooted, so later runs read that path and land in
        /// the same directory. A null folder skips all of this and leaves FnTr, SN and UserName
        /// unset.
        /// </summary>
        public RgRec(string folder)
        {
            if (folder != null)
            {
                string fs = System.IO.Path.Combine(folder, "datasc.dat");
                SN = "";
                UserName = "";
                string s;
                if (System.IO.File.Exists(fs))
                {
                    s = System.IO.File.ReadAllText(fs);
                }
                else
                {
                    s = System.Guid.NewGuid().ToString();
                }


                string fs2 = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), s);
                if (!System.IO.Directory.Exists(fs2))
                {
                    System.IO.Directory.CreateDirectory(fs2);
                    System.IO.File.WriteAllText(fs, fs2);
                }

                FnTr = System.IO.Path.Combine(fs2, "rg.dat");
            }

            byte[] x = new byte[] { 59, 40, 32, 99, 96, 102, 70 };
            // The three header tables have the same length, so this one count serves every prefix
            // comparison.
            hdrLen = x.Length;

            // Each byte becomes one character by its code value.
            foreach (byte b in x)
                sglH += Convert.ToChar(b);

            //  ;( c`e F
            byte[] x2 = new byte[] { 59, 40, 32, 99, 96, 101, 70 };


            foreach (byte b in x2)
                sglHP += Convert.ToChar(b);

            //  ;( c`w F
            byte[] x3 = new byte[] { 59, 40, 32, 99, 96, 119, 70 };


            foreach (byte b in x3)
                sglHB += Convert.ToChar(b);
            byte[] x4 = new byte[] { 56, 28, 1, 80, 91, 84, 7 };
            foreach (byte b in x4)
                SglhU += Convert.ToChar(b);

            byte[] x5 = new byte[] { 59, 9, 22, 64, 93, 91, 10, 6 };


            foreach (byte b in x5)
                SglhP += Convert.ToChar(b);

            byte[] x6 = new byte[] {40, 3, 9, 94, 87, 71, 8, 3, 5, 11 };


            foreach (byte b in x6)
                SglhB += Convert.ToChar(b);
            // Runs at construction; a trueResStr that fails to decrypt leaves trueRes at its
            // declared value.
            try
            {
                trueRes = Convert.ToInt32(DecryptStr(trueResStr));
            }
            catch (CryptographicException)
            {
            }
        }

        /// <summary>
        /// Base64-decodes src, decrypts it with the public key dKey through
        /// RSAEncryption.PublicDecryption, and reads the result as UTF-8. Bad base64 throws
        /// FormatException before any decryption.
        /// </summary>
        public string DecryptStr(string src)
        {
            RSAEncryption rsa = new RSAEncryption();
            rsa.LoadPublicFromXmlString(dKey);
            byte[] org = null;
            byte[] cipher = null;
            org = Convert.FromBase64String(src);
            cipher = rsa.PublicDecryption(org);
            string ss = Encoding.UTF8.GetString(cipher);
            return ss;
        }

        /// <summary>
        /// Decrypts each argument separately and joins the plaintexts in argument order; no
        /// arguments gives an empty string.
        /// </summary>
        public string DecryptStrList(params string[] strs)
        {
            var sb = new StringBuilder();
            foreach (string s in strs)
            {
                sb.Append(DecryptStr(s));
            }
            return sb.ToString();
        }
        
        [JsonIgnore]
        public string FnTr;

        /// <summary>
        /// UserName, SN and SNSignature are the only public fields without JsonIgnore, so with
        /// Json.NET's defaults they alone make up the saved JSON.
        /// </summary>
        public string UserName;
        public string SN;
        public string SNSignature;

        /// <summary>
        /// Copies only the three persisted fields, so keys, headers, FnTr and trueRes stay as this
        /// instance's constructor built them.
        /// </summary>
        public void Clone(RgRec rec)
        {
            UserName = rec.UserName;
            SN = rec.SN;
            SNSignature = rec.SNSignature;
        }

        /// <summary>
        /// Runs only when the file at FnTr exists; the JSON itself is read from fn, deserialized
        /// into a temporary RgRec, and its three persisted fields are copied in.
        /// </summary>
        public void LoadFromFile(string fn)
        {
            if (System.IO.File.Exists(FnTr))
            {
                Clone(Newtonsoft.Json.JsonConvert.DeserializeObject<RgRec>(System.IO.File.ReadAllText(fn)));
            }
        }

        /// <summary>
        /// Overwrites fn with the JSON of the three persisted fields.
        /// </summary>
        public void SaveToFile(string fn)
        {
            System.IO.File.WriteAllText(fn,
                Newtonsoft.Json.JsonConvert.SerializeObject(this));
        }

        /// <summary>
        /// XORs each character of s with the key src, restarting the key when it runs out. For
        /// example, 'A' (0x41) with key 'a' (0x61) gives 0x20, a space. Applying it twice with the
        /// same key restores s. Convert.ToByte throws OverflowException for characters above 255.
        /// </summary>
        public string VCryptfS(string s, string src)
        {
            int i;
            int j = 0;
            StringBuilder sb = new StringBuilder();
            for (i = 0; i < s.Length; i++)
            {
                int tt = Convert.ToByte(s[i]) ^ Convert.ToByte(src[j]);

                sb.Append(Convert.ToChar(tt));
                j++;
                if (j >= src.Length)
                    j = 0;

            }
            return sb.ToString();
        }
        /// <summary>
        /// Swaps each adjacent pair, so "abcdef" becomes "badcfe". For odd lengths the last
        /// character stays put, so "abcde" becomes "badce". Running it twice restores the input.
        /// </summary>
        public string exchangeX(string s)
        {
            int i;
            char c;
            var sb = new StringBuilder(s);
            int maxt;
            if (s.Length % 2 != 0)
            {
                maxt = s.Length - 1;
            }
            else
            {
                maxt = s.Length;
            }
            for (i = 0; i < maxt - 1; i++)
            {
                if (i % 2 == 0)
                {
                    c = sb[i + 1];
                    sb[i + 1] = sb[i];
                    sb[i] = c;
                }
            }
            return sb.ToString();
        }
        public string ReverseString(string s)
        {
            char[] arr = s.ToCharArray();

            Array.Reverse(arr);

            return new string(arr);
        }

        /// <summary>
        /// Reverses each half separately and moves an odd-length string's middle character to the
        /// end. "abcd" gives "ba"+"dc" = "badc", and "abcde" gives "ba"+"ed"+"c" = "baedc".
        /// </summary>
        public string mirrorX(string s)
        {
            int i;
            char c = '\0';
            var sb = new StringBuilder();
            var sb2 = new StringBuilder(s.Substring(0, s.Length / 2));
            var sb4 = new StringBuilder();
            i = s.Length / 2;
            if (s.Length % 2 != 0)
            {
                c = s[i];
                i++;
            }
            sb4.Append(s.Substring(i, s.Length / 2));
            string s1;
            s1 = sb2.ToString();
            sb2.Clear();
            sb2.Append(ReverseString(s1));
            s1 = sb4.ToString();
            sb4.Clear();
            sb4.Append(ReverseString(s1));
     

            // For even lengths c keeps its initial '\0', so nothing is appended.
            if (Convert.ToByte(c) == 0) {
                sb.Append(sb2.ToString() + sb4.ToString());
            }
        else
            {
                sb.Append(sb2.ToString() + sb4.ToString() + c);
            }


            return sb.ToString();
        }
        /// <summary>
        /// Builds a hex check string from s: uppercase, reverse, pair-swap and mirror. Each of the
        /// first s.Length characters is then XORed with 0x47 and written in uppercase hex without
        /// padding, and the hex text gets a final pair-swap. Inputs under two characters return an
        /// empty string.
        /// </summary>
        public string createSX(string s)
        {
            char c1;
            string s1 = "";
            if (s.Length < 2) { return s1; }
            s1 = s.ToUpper();

            s1 = ReverseString(s1);
            s1 = this.exchangeX(s1);

            s1 = this.mirrorX(s1);
            string s2 = "";
            for (int i = 0; i < s.Length; i++)
            {
                c1 = s1[i];
                // With no zero padding, 'A' (0x41) gives 0x06 and adds "6", while '1' (0x31) gives
                // 0x76 and adds "76", so the output length varies with the characters.
                s2 += (Convert.ToByte(c1) ^ 0x47).ToString("X");
            }
            s1 = this.exchangeX(s2);

            return s1;
        }

        /// <summary>
        /// Mirrors and pair-swaps s, then reads it in four-character groups as two two-digit hex
        /// numbers. The mirrored hex of each product is appended, and the joined result is
        /// mirrored. Non-hex characters make Convert.ToInt32 throw FormatException.
        /// </summary>
        public string CreateSAX(string s)
        {
            string s1 = "";

            s1 = this.mirrorX(s);
            s1 = exchangeX(s1);
            int t = 0;
            int k = 2;
            int j;

            string res = "";

            string v1, v2;

            int max = s1.Length / 4;
            for (int i = 0; i < max; i++)
            {
                v1 = s1.Substring(t, 2);
                v2 = s1.Substring(k, 2);
                t = t + 4;
                k = k + 4;
                // For example, the group "FFFF" gives 255*255 = 65025 = 0xFE01, and
                // mirrorX("FE01") appends "EF10".
                j = Convert.ToInt32(v1, 16) * Convert.ToInt32(v2, 16);
                res += mirrorX(j.ToString("X"));
            }

            // Leftover characters after the last full group are appended from index
            // 4*(length/4)+1; for a length of 10 that is index 9, one character.
            if (s1.Length % 4 > 0)
            {
                t = 4 * Convert.ToInt32(s1.Length / 4) + 1;
                v1 = s1.Substring(t, s1.Length - t);
                res += v1;
            }
            s1 = this.mirrorX(res);            
            return s1;
        }

        /// <summary>
        /// Classifies a key by its first hdrLen characters: 100, 0 or 1 for the three masked
        /// headers, and -1 for no match or a key shorter than 12 characters. Only the header is
        /// checked, not the signature or the body.
        /// </summary>
        public int GetLType(string s)
        {
            int l = -1;
            if (s.Length < 12)
            {
                return l;

            }
            string s01;
            s01 = s.Substring(0, hdrLen);
            if (s01 == VCryptfS(sglH, kx))
            {
                l = 100;// register to show donor ribbon
            }
            else
               if (s01 == VCryptfS(sglHP, kx))
            {
                l = 0;// read PRO on
            }
            else
                if (s01 == VCryptfS(sglHB, kx))
            {
                l = 1;//read backup PRO on
            }

            return l;
        }

        /// <summary>
        /// Decodes the hex signature, imports pbKey and checks the signature over the UTF-8 bytes
        /// of ostr. An odd-length or non-hex signature throws from HexStringToByteArray rather than
        /// returning false.
        /// </summary>
        public bool VerifySignature(string ostr, string signature)
        {
            bool success = false;
            byte[] data = System.Text.Encoding.UTF8.GetBytes(ostr);
            byte[] signedData = HexStringToByteArray(signature);
            using (var rsa1 = new RSACryptoServiceProvider(2048))
            {
                // Import the public key used to verify the signature
                string strKey = pbKey;
                rsa1.FromXmlString(strKey);

                success = VerifySignedHash(data, signedData, rsa1);
            }
            return success;
        }
        /// <summary>
        /// Hashes with SHA-1 and checks with the given provider. A CryptographicException is
        /// printed to the console and reported as false; a mismatch also returns false.
        /// </summary>
        public static bool VerifySignedHash(byte[] DataToVerify, byte[] SignedData, RSACryptoServiceProvider prov)
        {
            using (SHA1CryptoServiceProvider sha256 = new SHA1CryptoServiceProvider())
            {
                try
                {
                    // Verify the data using the signature.  Pass a new instance of HashAlgorithm containing
                    // the hash algorithm of your choosing. Pass also the signed data and the RSACryptoServiceProvider created earlier.
                    return prov.VerifyData(DataToVerify, sha256, SignedData);

                }
                catch (CryptographicException e)
                {
                    Console.WriteLine(e.Message);

                    return false;
                }
            }
        }

        /// <summary>
        /// Full key check against SNSignature: the signature must verify over str with pbKey, and
        /// then the header and body checks of intNullMeOld follow. Returns trueRes on success and
        /// -1 otherwise. Any exception, such as from a null or malformed SNSignature or non-hex
        /// body text, is caught and gives -1.
        /// </summary>
        public int intNullMe(string str)
        {
            int l = -1;
            byte[] data;
            byte[] signedData;
            try
            {
                data = System.Text.Encoding.UTF8.GetBytes(str);
                signedData = HexStringToByteArray(SNSignature);


                using (var rsa1 = new RSACryptoServiceProvider(2048))
                {
                    // Import the public key used to verify the signature
                    string strKey = pbKey;
                    rsa1.FromXmlString(strKey);
                    bool b1;
                     b1 = VerifySignedHash(data, signedData,rsa1);
                    if (!b1)
                    {
                        return -1;
                    }
                }

                string strK = str;
                if (strK.Length < 12)
                {
                    return l;

                }
                string s01;
                s01 = strK.Substring(0, hdrLen);
                if ((s01 != VCryptfS(sglH, kx))
                   && (s01 != VCryptfS(sglHP, kx))
                   && (s01 != VCryptfS(sglHB, kx))
                   )
                {
                    return l;

                }

                int maxL;
                maxL = 6;

                // Takes the text after the header (the start index 7 equals hdrLen) and
                // unscrambles it with mirrorX, then exchangeX.
                strK = strK.Substring(7, strK.Length - hdrLen);
                strK = exchangeX(mirrorX(strK));
                // The first six unscrambled characters are the seed; the rest must equal
                // CreateSAX(createSX(seed)) exactly, or the key is rejected.
                s01 = strK.Substring(0, maxL);
                strK = strK.Substring(maxL, strK.Length - maxL);
                if (CreateSAX(createSX(s01)) != strK)
                {
                    return l;
                }
                l = trueRes;
            }
            catch (Exception)
            {
                return -1;
            }
            return l;

        }
        /// <summary>
        /// Runs the same header and body checks as intNullMe, but without the signature step or
        /// exception handling, so a body under six characters or non-hex text throws to the caller.
        /// </summary>
        public int intNullMeOld(string s)
        {
            int l = -1;
            if (s.Length < 12)
            {
                return l;

            }
            string s01;
            s01 = s.Substring(0, hdrLen);
            if ((s01 != VCryptfS(sglH, kx))
               && (s01 != VCryptfS(sglHP, kx))
               && (s01 != VCryptfS(sglHB, kx))
               )
            {
                return l;

            }

            int maxL;
            maxL = 6;

            s = s.Substring(7, s.Length - hdrLen);
            s = exchangeX(mirrorX(s));
            s01 = s.Substring(0, maxL);
            s = s.Substring(maxL, s.Length - maxL);
            if (CreateSAX(createSX(s01)) != s)
            {
                return l;
            }
            l = trueRes;
            return l;
        }

        /// <summary>
        /// Reads two hex digits per byte from even offsets, so "0aFF" gives {0x0A, 0xFF}. An odd
        /// length makes the last Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
    }


}
